// Stand-in for Breezer.Web.UI (not served here): list page settings and the start-up configuration of the auto pages.
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.UI.AutoPages.Builders;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.Config;

public class ListPageConfig
{
    public int PageSize { get; set; } = 20;

    public bool ShowFilter { get; set; } = true;

    /// <summary>Shows one field per filter property besides the keyword search.</summary>
    public bool ShowAllFilterProperties { get; set; } = true;

    /// <summary>Leaves string filter properties out (the keyword search covers them).</summary>
    public bool HideStringFilters { get; set; } = true;

    public bool ShowOrderSelect { get; set; } = true;

    public bool ShowCardViewToggle { get; set; }

    public bool UseCardView { get; set; }

    /// <summary>Further rows are appended on scrolling instead of paging.</summary>
    public bool InfiniteScrolling { get; set; }

    /// <summary>Rows open their display (and update/insert) page in a modal instead of navigating.</summary>
    public bool ModalDisplay { get; set; }

    /// <summary>The initial order; when null the list asks the model's default order provider, if any.</summary>
    public OrderInfoModel DefaultOrder { get; set; }
}

/// <summary>The settings of one list page; registered as an open generic singleton so start-up settings reach the page.</summary>
public class ListPageConfig<TListPage> : ListPageConfig
{
}

/// <summary>Found by probing; <see cref="Initialise"/> runs once at start-up.</summary>
public abstract class AutoPageConfig
{
    /// <summary>Set before <see cref="Initialise"/> runs.</summary>
    public IServiceProvider Services { get; set; }

    public abstract void Initialise();

    protected ListPageConfigBuilder<TListPage> ForListPage<TListPage>() =>
        new(Services?.GetService<ListPageConfig<TListPage>>() ?? new ListPageConfig<TListPage>());
}
