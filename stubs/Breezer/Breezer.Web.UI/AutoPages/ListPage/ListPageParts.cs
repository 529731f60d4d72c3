// Stand-in for Breezer.Web.UI (not served here): the parts of a list page around the rows (title, filter, order, actions, paging).
using System.Globalization;
using System.Reflection;
using Breezer.Utilities;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Interop;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace Breezer.Web.UI.AutoPages.ListPage;

/// <summary>The list's title from IModelPageTitleProvider&lt;TListModel&gt;.</summary>
public class ListPageTitle<TListModel> : BreezerComponentBase
{
    protected string title;

    [Inject] private IServiceProvider Services { get; set; }

    protected override async Task OnInitializedAsync() =>
        title = await (Services.GetService<IModelPageTitleProvider<TListModel>>() ?? new DefaultModelPageTitleProvider<TListModel>()).GetPageTitle();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "h1");
        builder.AddContent(1, title);
        builder.CloseElement();
    }
}

/// <summary>The list filter: a keyword search plus, optionally, one field per filter property; changes search from page 1.</summary>
public class ListFilter<TFilterModel> : BreezerComponentBase
{
    [Parameter] public bool ShowAllFilterProperties { get; set; }

    [Parameter] public bool HideIndividualStringFilters { get; set; }

    [CascadingParameter] public IFilterDataSource<TFilterModel> DataSource { get; set; }

    /// <summary>Reloads from page 1 with the current filter.</summary>
    protected Task OnClick_Search() => DataSource?.Search() ?? Task.CompletedTask;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || DataSource == null)
            return;
        var filter = DataSource.Filter;
        var keywords = typeof(TFilterModel).GetProperty("Keywords");
        builder.OpenElement(0, "list-filter");
        builder.AddAttribute(1, "breezer-list-filter");
        builder.OpenElement(2, "form");
        builder.AddAttribute(3, "breezer-list-filter", "");
        builder.AddAttribute(4, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnClick_Search));
        if (keywords?.PropertyType == typeof(string) && keywords.CanWrite)
        {
            builder.OpenComponent<SearchBar>(5);
            builder.AddComponentParameter(6, "Placeholder", "Search...");
            builder.AddComponentParameter(7, "WithButton", true);
            builder.AddComponentParameter(8, "SearchValue", keywords.GetValue(filter) as string);
            builder.AddComponentParameter(9, "SearchValueChanged", EventCallback.Factory.Create<string>(this, v => keywords.SetValue(filter, v)));
            builder.CloseComponent();
        }
        if (ShowAllFilterProperties && filter != null)
        {
            foreach (var property in ModelReflection.EditableProperties(filter.GetType()))
            {
                if (property.Name == "Keywords" || (HideIndividualStringFilters && property.PropertyType == typeof(string)))
                    continue;
                builder.OpenRegion(10);
                ListFilterField.Render(builder, this, filter, property, OnClick_Search);
                builder.CloseRegion();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
    }
}

internal static class ListFilterField
{
    private static readonly MethodInfo RenderOf = typeof(ListFilterField).GetMethod(nameof(Field), BindingFlags.NonPublic | BindingFlags.Static)!;

    public static void Render(RenderTreeBuilder builder, object owner, object filter, PropertyInfo property, Func<Task> search) =>
        RenderOf.MakeGenericMethod(property.PropertyType).Invoke(null, [builder, owner, filter, property, search]);

    private static void Field<TValue>(RenderTreeBuilder builder, object owner, object filter, PropertyInfo property, Func<Task> search)
    {
        builder.OpenComponent<FormFieldFor<TValue>>(0);
        builder.AddComponentParameter(1, "Label", ModelReflection.Label(property));
        builder.AddComponentParameter(2, "FilterField", true);
        builder.AddComponentParameter(3, "Value", (TValue)property.GetValue(filter));
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<TValue>(owner, v => { property.SetValue(filter, v); return search(); }));
        builder.CloseComponent();
    }
}

/// <summary>A drop-down of the list model's properties in either direction; a change reloads from page 1.</summary>
public class ListOrderSelect<TListModel> : BreezerComponentBase
{
    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || DataSource == null)
            return;
        var current = DataSource.Order is { } o ? $"{o.PropertyName}|{o.Direction}" : "";
        builder.OpenElement(0, "list-order-select");
        builder.OpenElement(1, "label");
        builder.AddContent(2, "Order by");
        builder.OpenElement(3, "select");
        builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Change));
        builder.OpenElement(5, "option");
        builder.AddAttribute(6, "value", "");
        builder.AddContent(7, "Default");
        builder.CloseElement();
        foreach (var property in ModelReflection.VisibleProperties(typeof(TListModel)).Where(p => ModelReflection.IsSimple(p.PropertyType)))
        {
            foreach (var direction in new[] { System.ComponentModel.ListSortDirection.Ascending, System.ComponentModel.ListSortDirection.Descending })
            {
                var value = $"{property.Name}|{direction}";
                builder.OpenElement(8, "option");
                builder.AddAttribute(9, "value", value);
                builder.AddAttribute(10, "selected", value == current);
                builder.AddContent(11, $"{ModelReflection.Label(property)} ({(direction == System.ComponentModel.ListSortDirection.Ascending ? "ascending" : "descending")})");
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private Task Change(ChangeEventArgs e)
    {
        var parts = (e.Value?.ToString() ?? "").Split('|');
        DataSource.Order = parts.Length == 2 && Enum.TryParse<System.ComponentModel.ListSortDirection>(parts[1], out var direction)
            ? new OrderInfoModel(parts[0], direction) : null;
        return DataSource.Search();
    }
}

/// <summary>The list toolbar: actions from ActionProvider&lt;ListActionContext&lt;TListModel&gt;&gt;.</summary>
public class ListActions<TListModel> : BreezerComponentBase
{
    private List<UIAction<ListActionContext<TListModel>>> _actions;

    [Inject] private IServiceProvider Services { get; set; }

    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    /// <summary>Resolved in OnInitialized (subclasses set extra state on it after calling the base).</summary>
    protected ActionProvider<ListActionContext<TListModel>> ActionProvider { get; private set; }

    protected override void OnInitialized() => ActionProvider = Services.GetService<ActionProvider<ListActionContext<TListModel>>>();

    protected override async Task OnInitializedAsync()
    {
        _actions = await ActionButtons.Load(ActionProvider, Context());
    }

    private ListActionContext<TListModel> Context() => new() { DataSource = DataSource };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            ActionButtons.Render(builder, this, Services, "list-actions", _actions, Context);
    }
}

/// <summary>Switches the rows between list and card view.</summary>
public class ListPageCardViewToggle : ComponentBase
{
    [Parameter] public bool UseCardView { get; set; }

    [Parameter] public EventCallback<bool> UseCardViewChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "list-view-toggle");
        builder.OpenRegion(1);
        Button(builder, false, "fa-solid fa-list", "List view");
        builder.CloseRegion();
        builder.OpenRegion(2);
        Button(builder, true, "fa-solid fa-grip", "Card view");
        builder.CloseRegion();
        builder.CloseElement();
    }

    private void Button(RenderTreeBuilder builder, bool card, string icon, string label)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", UseCardView == card ? "selected" : null);
        builder.AddAttribute(3, "title", label);
        builder.AddAttribute(4, "aria-label", label);
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { UseCardView = card; return UseCardViewChanged.InvokeAsync(card); }));
        builder.AddMarkupContent(6, $"<i class=\"{icon}\"></i>");
        builder.CloseElement();
    }
}

/// <summary>
/// Paging over the cascaded list: page links and the row count. Under infinite scrolling it is instead the
/// end of the list: it loads the next page when it scrolls into view (or on "Load more").
/// </summary>
public class ListPaginator : BreezerComponentBase, IAsyncDisposable
{
    private ElementReference _sentinel;
    private DotNetObjectReference<ListPaginator> _self;
    private bool _observing;

    [Inject] private IJSRuntime JS { get; set; }

    [CascadingParameter] public IPageableDataSource DataSource { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || DataSource == null)
            return;
        builder.OpenElement(0, "list-paginator");
        if (DataSource.InfiniteScrolling)
        {
            builder.AddAttribute(1, "infinite", true);
            builder.OpenElement(2, "list-end");
            builder.AddElementReferenceCapture(3, r => _sentinel = r);
            builder.OpenRegion(4);
            if (DataSource.HasMore && !DataSource.IsLoading)
                PageButton(builder, "Load more", null, false, DataSource.LoadMore);
            builder.CloseRegion();
            builder.CloseElement();
        }
        else if (DataSource.PageCount > 1)
        {
            var page = DataSource.PageIndex;
            builder.OpenRegion(5);
            PageButton(builder, "Previous", "fa-solid fa-chevron-left", page == 0, () => DataSource.GoToPage(page - 1));
            builder.CloseRegion();
            foreach (var i in PageWindow(page, DataSource.PageCount))
            {
                builder.OpenRegion(6);
                if (i < 0)
                    builder.AddMarkupContent(20, "<span class=\"gap\">…</span>");
                else
                    PageButton(builder, (i + 1).ToString(CultureInfo.InvariantCulture), null, false, () => DataSource.GoToPage(i), i == page);
                builder.CloseRegion();
            }
            builder.OpenRegion(7);
            PageButton(builder, "Next", "fa-solid fa-chevron-right", page >= DataSource.PageCount - 1, () => DataSource.GoToPage(page + 1));
            builder.CloseRegion();
        }
        builder.OpenElement(9, "list-count");
        builder.AddContent(10, DataSource.TotalCount == 1 ? "1 item" : $"{DataSource.TotalCount} items");
        builder.CloseElement();
        builder.CloseElement();
    }

    private void PageButton(RenderTreeBuilder builder, string label, string icon, bool disabled, Func<Task> onClick, bool current = false)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", current ? "current" : null);
        builder.AddAttribute(3, "aria-current", current ? "page" : null);
        builder.AddAttribute(4, "aria-label", label);
        builder.AddAttribute(5, "disabled", disabled);
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        if (icon != null)
            builder.AddMarkupContent(7, $"<i class=\"{icon}\"></i>");
        else
            builder.AddContent(8, label);
        builder.CloseElement();
    }

    // First, last and the pages around the current one; -1 marks a gap.
    private static IEnumerable<int> PageWindow(int page, int count)
    {
        var last = -1;
        for (var i = 0; i < count; i++)
        {
            if (i == 0 || i == count - 1 || Math.Abs(i - page) <= 2)
            {
                if (last >= 0 && i - last > 1)
                    yield return -1;
                yield return last = i;
            }
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_observing || DataSource?.InfiniteScrolling != true)
            return;
        try
        {
            _self ??= DotNetObjectReference.Create(this);
            await (await BreezerJs.Module(JS)).InvokeVoidAsync("observeVisible", _sentinel, _self);
            _observing = true;
        }
        catch (Exception)
        {
        }
    }

    [JSInvokable]
    public Task OnVisible() => InvokeAsync(() => DataSource?.LoadMore() ?? Task.CompletedTask);

    public async ValueTask DisposeAsync()
    {
        try
        {
            if (_observing)
                await (await BreezerJs.Module(JS)).InvokeVoidAsync("unobserveVisible", _sentinel);
        }
        catch (Exception)
        {
        }
        _self?.Dispose();
    }
}
