// Stand-in for Breezer.Web.UI (not served here): the default actions of the auto pages, honouring what each web entity allows.
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Config;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.Config;
using Breezer.Web.UI.Services;
using Breezer.Web.UI.Utilities;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.ActionProviders.Helpers;

/// <summary>
/// Builds the default actions of one surface of one entity. It knows the entity's web config (what is allowed),
/// its navigator (links and modals) and, for lists, the list page config (page or modal display).
/// </summary>
public abstract class BaseAutoActionHelper<TWebEntityConfig, TContext> where TWebEntityConfig : IWebEntityConfig
{
    [Inject]
    public IServiceProvider ServiceProvider { protected get; init; }

    protected TWebEntityConfig EntityConfig => UITypeResolver.EntityConfig<TWebEntityConfig>();

    protected IAutoPageNavigator Navigator => ServiceProvider.GetRequiredService<IAutoPageNavigator<TWebEntityConfig>>();

    public virtual List<UIAction<TContext>> GetActions() => new();

    protected static UIAction<TContext> Action(string name, string description, string icon, Func<TContext, Task> handler, bool primary = false) =>
        new() { Name = name, Description = description, Icon = icon, ClickHandler = handler, IsPrimaryAction = primary };

    protected bool UsesModalDisplay(Type listPageType) =>
        (ServiceProvider.GetService(typeof(ListPageConfig<>).MakeGenericType(listPageType)) as ListPageConfig)?.ModalDisplay == true;

    protected async Task<bool> ConfirmDelete() =>
        await ServiceProvider.GetRequiredService<IConfirmationPromptService>()
            .Confirm("Delete?", $"Are you sure you want to delete this {EntityConfig.DisplayName ?? ModelReflection.Spaced(EntityConfig.Identifier)}?");

    protected Task Delete<TUpdateModel>(Guid id) =>
        (ServiceProvider.GetService<IDeleteModelService<TUpdateModel>>()
            ?? throw new InvalidOperationException($"No IDeleteModelService<{typeof(TUpdateModel).Name}> is registered.")).Delete(id);
}

/// <summary>List toolbar: "Create New" (when the entity allows inserting).</summary>
public class AutoListActionHelper<TWebEntityConfig, TListModel, TListPage>
    : BaseAutoActionHelper<TWebEntityConfig, ListActionContext<TListModel>> where TWebEntityConfig : IWebEntityConfig
{
    public override List<UIAction<ListActionContext<TListModel>>> GetActions()
    {
        var actions = base.GetActions();
        if (EntityConfig.AllowInsert)
            actions.Add(Action("Create New", $"Create New {EntityConfig.DisplayName}", "fa-solid fa-plus", CreateNew, primary: true));
        return actions;
    }

    protected virtual async Task CreateNew(ListActionContext<TListModel> context)
    {
        if (!UsesModalDisplay(typeof(TListPage)))
        {
            Navigator.NavigateToInsertPage();
            return;
        }
        await Navigator.ShowInsertPageModal();
        if (context.DataSource != null)
            await context.DataSource.Refresh();
    }
}

/// <summary>Row actions of a read-only entity: "Display".</summary>
public class AutoListItemActionHelper<TWebEntityConfig, TListModel, TListPage>
    : BaseAutoActionHelper<TWebEntityConfig, ListItemModelActionContext<TListModel>>
    where TWebEntityConfig : IWebEntityConfig where TListModel : IEntityListModel
{
    public override List<UIAction<ListItemModelActionContext<TListModel>>> GetActions()
    {
        var actions = base.GetActions();
        if (EntityConfig.AllowDisplay)
            actions.Add(Action("Display", $"Display {EntityConfig.DisplayName}", "fa-solid fa-eye", Display, primary: true));
        return actions;
    }

    protected virtual async Task Display(ListItemModelActionContext<TListModel> context)
    {
        if (UsesModalDisplay(typeof(TListPage)))
            await Navigator.ShowDisplayPageModal(context.Model.Id);
        else
            Navigator.NavigateToDisplayPage(context.Model.Id);
    }
}

/// <summary>Row actions: "Display", "Update" and "Delete", each when the entity allows it.</summary>
public class AutoListItemActionHelper<TWebEntityConfig, TListModel, TUpdateModel, TListPage>
    : BaseAutoActionHelper<TWebEntityConfig, ListItemModelActionContext<TListModel>>
    where TWebEntityConfig : IWebEntityConfig where TListModel : IEntityListModel where TUpdateModel : IEntityUpdateModel
{
    public override List<UIAction<ListItemModelActionContext<TListModel>>> GetActions()
    {
        var actions = base.GetActions();
        var config = EntityConfig;
        if (config.AllowDisplay)
            actions.Add(Action("Display", $"Display {config.DisplayName}", "fa-solid fa-eye", Display, primary: true));
        if (config.AllowUpdate)
            actions.Add(Action("Update", $"Update {config.DisplayName}", "fa-solid fa-pen", Update, primary: !config.AllowDisplay));
        if (config.AllowDelete)
            actions.Add(Action("Delete", $"Delete {config.DisplayName}", "fa-solid fa-trash", AutoDeleteActionHandler));
        return actions;
    }

    protected virtual async Task Display(ListItemModelActionContext<TListModel> context)
    {
        if (UsesModalDisplay(typeof(TListPage)))
            await Navigator.ShowDisplayPageModal(context.Model.Id);
        else
            Navigator.NavigateToDisplayPage(context.Model.Id);
    }

    protected virtual async Task Update(ListItemModelActionContext<TListModel> context)
    {
        if (!UsesModalDisplay(typeof(TListPage)))
        {
            Navigator.NavigateToUpdatePage(context.Model.Id);
            return;
        }
        await Navigator.ShowUpdatePageModal(context.Model.Id);
        if (context.DataSource != null)
            await context.DataSource.Refresh();
    }

    /// <summary>Asks for confirmation, then deletes the row's entity. It does not reload the list.</summary>
    public virtual async Task AutoDeleteActionHandler(ListItemModelActionContext<TListModel> context)
    {
        if (await ConfirmDelete())
            await Delete<TUpdateModel>(context.Model.Id);
    }
}

/// <summary>Display page actions: "Edit" (when the entity allows updating) and "List".</summary>
public class AutoDisplayActionHelper<TWebEntityConfig, TDisplayModel, TDisplayPage>
    : BaseAutoActionHelper<TWebEntityConfig, DisplayModelActionContext<TDisplayModel>> where TWebEntityConfig : IWebEntityConfig
{
    public override List<UIAction<DisplayModelActionContext<TDisplayModel>>> GetActions()
    {
        var actions = base.GetActions();
        if (EntityConfig.AllowUpdate)
            actions.Add(Action("Edit", $"Edit {EntityConfig.DisplayName}", "fa-solid fa-pen", Edit, primary: true));
        actions.Add(Action("List", $"Back to the {EntityConfig.DisplayName} list", "fa-solid fa-list", _ => { Navigator.NavigateToListPage(); return Task.CompletedTask; }));
        return actions;
    }

    protected virtual Task Edit(DisplayModelActionContext<TDisplayModel> context)
    {
        Navigator.NavigateToUpdatePage(ModelReflection.IdOf(context.Model) ?? Guid.Empty);
        return Task.CompletedTask;
    }
}

/// <summary>Update page actions: "Delete" (when the entity allows it; then back to the list).</summary>
public class AutoUpdateActionHelper<TWebEntityConfig, TEditModel, TUpdateModel>
    : BaseAutoActionHelper<TWebEntityConfig, UpdateModelActionContext<TEditModel>> where TWebEntityConfig : IWebEntityConfig
{
    public override List<UIAction<UpdateModelActionContext<TEditModel>>> GetActions()
    {
        var actions = base.GetActions();
        if (EntityConfig.AllowDelete)
            actions.Add(Action("Delete", $"Delete {EntityConfig.DisplayName}", "fa-solid fa-trash", Delete));
        return actions;
    }

    protected virtual async Task Delete(UpdateModelActionContext<TEditModel> context)
    {
        if (!await ConfirmDelete())
            return;
        await Delete<TUpdateModel>(context.Id);
        Navigator.NavigateToListPage();
    }
}

/// <summary>Insert page actions: none by default (the form has Save and Cancel).</summary>
public class AutoInsertActionHelper<TWebEntityConfig, TEditModel, TUpdateModel>
    : BaseAutoActionHelper<TWebEntityConfig, InsertModelActionContext<TEditModel>> where TWebEntityConfig : IWebEntityConfig
{
}
