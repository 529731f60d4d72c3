// Stand-in for Breezer.Web.UI (not served here): UI actions, their providers and the contexts they run in.
using Breezer.Web.UI.Services.DataSource;
using Microsoft.AspNetCore.Components.Forms;

namespace Breezer.Web.UI.AutoPages.ActionProviders;

/// <summary>One button. <see cref="Name"/> is its label and the key providers filter on.</summary>
public class UIAction<TContext>
{
    public string Name { get; set; }

    /// <summary>Shown as the tooltip.</summary>
    public string Description { get; set; }

    /// <summary>Font Awesome classes, e.g. "fa-solid fa-pen".</summary>
    public string Icon { get; set; }

    /// <summary>Emphasised; the first enabled primary action of a list row is what a click on the row runs.</summary>
    public bool IsPrimaryAction { get; set; }

    public Func<TContext, Task> ClickHandler { get; set; }

    public bool Disabled { get; set; }

    public string DisabledReason { get; set; }
}

/// <summary>
/// Supplies the actions of one surface (list, row, display, update or insert page). The most derived probed
/// subclass per context type is registered (transient: the components set per-instance state on it).
/// </summary>
public abstract class ActionProvider<TContext>
{
    public abstract Task<List<UIAction<TContext>>> GetActions(TContext context);
}

public class ListActionContext<TListModel>
{
    public IDataSource DataSource { get; set; }
}

public class ListItemModelActionContext<TListModel>
{
    public TListModel Model { get; set; }

    public IDataSource DataSource { get; set; }
}

public class DisplayModelActionContext<TModel>
{
    public TModel Model { get; set; }

    public IDataSource DataSource { get; set; }
}

public class UpdateModelActionContext<TEditModel>
{
    public Guid Id { get; set; }

    public TEditModel Model { get; set; }

    public EditContext EditContext { get; set; }
}

public class InsertModelActionContext<TEditModel>
{
    public TEditModel Model { get; set; }

    public EditContext EditContext { get; set; }
}
