// Stand-in for Breezer.Web.UI (not served here): the list state (data source) cascaded to the list components, and the list pages built on it.
using System.ComponentModel;
using System.Reflection;
using Breezer.Utilities;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.UI.AutoPages.Config;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.ListPage;

public enum ListItemMode
{
    List,
    Card,
    Row,
    Table,
    Grid,
    Full
}

/// <summary>
/// Creates a <see cref="PageableListDataSource{TListModel,TFilterModel}"/> with the initial Order, Filter and PageSize,
/// loads the first page, cascades it to the list components and re-renders whenever it changes.
/// </summary>
public class CascadingListState<TListModel, TFilterModel> : ComponentBase, IDisposable where TFilterModel : new()
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public OrderInfoModel Order { get; set; }

    [Parameter] public TFilterModel Filter { get; set; }

    [Parameter] public int PageSize { get; set; } = 20;

    [Parameter] public bool InfiniteScrolling { get; set; }

    [Parameter] public RenderFragment<PageableListDataSource<TListModel, TFilterModel>> ChildContent { get; set; }

    public PageableListDataSource<TListModel, TFilterModel> DataSource { get; private set; }

    protected override Task OnInitializedAsync()
    {
        DataSource = ActivatorUtilities.CreateInstance<PageableListDataSource<TListModel, TFilterModel>>(Services);
        DataSource.Filter = Filter ?? new TFilterModel();
        DataSource.Order = Order;
        DataSource.PageSize = PageSize > 0 ? PageSize : 20;
        DataSource.InfiniteScrolling = InfiniteScrolling;
        DataSource.PropertyChanged += OnChanged;
        return DataSource.Search();
    }

    private void OnChanged(object sender, PropertyChangedEventArgs e) => _ = InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<PageableListDataSource<TListModel, TFilterModel>>>(0);
        builder.AddComponentParameter(1, "Value", DataSource);
        builder.AddComponentParameter(2, "ChildContent", ChildContent?.Invoke(DataSource));
        builder.CloseComponent();
    }

    public void Dispose()
    {
        if (DataSource != null)
            DataSource.PropertyChanged -= OnChanged;
    }
}

/// <summary>The generic list page: title, filter, order, actions, rows and paginator (or infinite scrolling).</summary>
public class ListPage<TListModel, TFilterModel> : ComponentBase where TFilterModel : new()
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public string Identifier { get; set; }

    [Parameter] public ListPageConfig PageConfig { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        ListPageLayout.Render<TListModel, TFilterModel>(builder, this, Identifier, PageConfig ?? new ListPageConfig(), Services);
}

/// <summary>Base of the generated list pages; the subclass assigns <see cref="_config"/> in OnInitialized.</summary>
[Microsoft.AspNetCore.Authorization.Authorize]
public abstract class AutoEntityModelListPage<TListModel, TFilterModel> : ComponentBase where TFilterModel : new()
{
    protected ListPageConfig _config;

    [Inject] private IServiceProvider Services { get; set; }

    protected abstract string AutoPageIdentifier { get; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        ListPageLayout.Render<TListModel, TFilterModel>(builder, this, AutoPageIdentifier, _config ?? new ListPageConfig(), Services);
}

internal static class ListPageLayout
{
    private static List<Type> _orderProviders;

    public static void Render<TListModel, TFilterModel>(RenderTreeBuilder builder, ComponentBase owner, string identifier, ListPageConfig config,
        IServiceProvider services) where TFilterModel : new()
    {
        builder.OpenComponent<CascadingListState<TListModel, TFilterModel>>(0);
        builder.AddComponentParameter(1, "Order", config.DefaultOrder ?? DefaultOrder<TListModel>(services));
        builder.AddComponentParameter(2, "PageSize", config.PageSize);
        builder.AddComponentParameter(3, "InfiniteScrolling", config.InfiniteScrolling);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment<PageableListDataSource<TListModel, TFilterModel>>)(_ => b =>
        {
            b.OpenElement(0, "breezer-page");
            b.AddAttribute(1, "class", "br-list");
            b.AddAttribute(2, "identifier", identifier?.cssformat());
            b.OpenElement(3, "header");
            b.OpenComponent<ListPageTitle<TListModel>>(4);
            b.CloseComponent();
            b.CloseElement();
            b.OpenElement(5, "content");
            b.OpenElement(6, "filter-order-wrapper");
            if (config.ShowFilter)
            {
                b.OpenComponent<ListFilter<TFilterModel>>(7);
                b.AddComponentParameter(8, "ShowAllFilterProperties", config.ShowAllFilterProperties);
                b.AddComponentParameter(9, "HideIndividualStringFilters", config.HideStringFilters);
                b.CloseComponent();
            }
            if (config.ShowOrderSelect)
            {
                b.OpenComponent<ListOrderSelect<TListModel>>(10);
                b.CloseComponent();
            }
            b.OpenComponent<ListActions<TListModel>>(11);
            b.CloseComponent();
            b.CloseElement();
            if (config.ShowCardViewToggle)
            {
                b.OpenComponent<ListPageCardViewToggle>(12);
                b.AddComponentParameter(13, "UseCardView", config.UseCardView);
                b.AddComponentParameter(14, "UseCardViewChanged", EventCallback.Factory.Create<bool>(owner, v => config.UseCardView = v));
                b.CloseComponent();
            }
            b.OpenComponent<ListItems<TListModel>>(15);
            b.AddComponentParameter(16, "ViewType", config.UseCardView ? ListItemMode.Card : ListItemMode.List);
            b.CloseComponent();
            b.CloseElement();
            b.OpenElement(17, "footer");
            b.OpenComponent<ListPaginator>(18);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The list model's default order, from a registered service of a probed generic interface that has an
    /// <c>OrderInfoModel GetDefaultOrder()</c> method (an application's default list order provider), if any.
    /// </summary>
    public static OrderInfoModel DefaultOrder<TListModel>(IServiceProvider services)
    {
        _orderProviders ??= UITypeResolver.ProbedTypes
            .Where(t => t.IsInterface && t.IsGenericTypeDefinition && t.GetGenericArguments().Length == 1
                && t.GetMethod("GetDefaultOrder", Type.EmptyTypes)?.ReturnType == typeof(OrderInfoModel))
            .ToList();
        foreach (var provider in _orderProviders)
        {
            Type closed;
            try { closed = provider.MakeGenericType(typeof(TListModel)); }
            catch (ArgumentException) { continue; }
            if (services.GetService(closed) is { } service)
                return (OrderInfoModel)closed.GetMethod("GetDefaultOrder", Type.EmptyTypes)!.Invoke(service, null);
        }
        return null;
    }
}
