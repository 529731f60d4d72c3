// Stand-in for Breezer.Web.UI (not served here): the rows of a list — the row container, rows, cells, header and row actions.
using System.Reflection;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ListPage.Services;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.ListPage;

/// <summary>The rows of the cascaded list: a grid header and one ListItem per row (an application row component if there is one).</summary>
public class ListItems<TListModel> : BreezerComponentBase
{
    [Parameter] public ListItemMode ViewType { get; set; }

    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    [Inject] public IListItemPropertyProvider<TListModel> ListItemPropertyProvider { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || DataSource == null)
            return;
        builder.OpenElement(0, "list-items");
        builder.AddAttribute(1, "breezer-list-items");
        builder.AddAttribute(2, "item-type", ViewType.ToString().cssformat());
        builder.AddAttribute(3, "style", $"--field-count: {ListItemPropertyProvider.ListItemPropertyCount};");
        builder.AddAttribute(4, "loading", DataSource.IsLoading);
        if (DataSource is Breezer.Web.UI.Services.DataSource.DataSource { LoadError: { } error })
        {
            builder.OpenElement(5, "list-error");
            builder.AddAttribute(6, "role", "alert");
            builder.AddContent(7, error);
            builder.CloseElement();
        }
        if (!DataSource.Items.Any())
        {
            if (DataSource.IsLoading)
                builder.OpenComponent<ListItemsLoading<TListModel>>(8);
            else
                builder.OpenComponent<ListItemsNoData<TListModel>>(9);
            builder.CloseComponent();
        }
        else
        {
            if (ViewType != ListItemMode.Card)
            {
                builder.OpenComponent<ListItemsGridHeader<TListModel>>(10);
                builder.CloseComponent();
            }
            foreach (var item in DataSource.Items)
            {
                builder.OpenComponent<ListItem<TListModel>>(11);
                builder.SetKey(item);
                builder.AddComponentParameter(12, "Item", item);
                builder.AddComponentParameter(13, "ItemMode", ViewType);
                builder.CloseComponent();
            }
            if (DataSource.IsLoading)
            {
                builder.OpenComponent<ListItemsLoading<TListModel>>(14);
                builder.CloseComponent();
            }
        }
        builder.CloseElement();
    }
}

/// <summary>One row: its cells and actions; a click on the row runs the row's first enabled primary action (e.g. "Display").</summary>
public class ListItem<TListModel> : BreezerComponentBase
{
    private UIAction<ListItemModelActionContext<TListModel>> _primary;
    private object _actionsFor;

    protected bool _focusPrimaryAction;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public EntityListItem<TListModel> Item { get; set; }

    [Parameter] public ListItemMode ItemMode { get; set; }

    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    public bool HasClickEvent => _primary != null;

    protected override async Task OnParametersSetAsync()
    {
        var model = Item == null ? default : Item.Model;
        if (model == null || ReferenceEquals(model, _actionsFor))
            return;
        _actionsFor = model;
        var actions = await ActionButtons.Load(Services.GetService<ActionProvider<ListItemModelActionContext<TListModel>>>(), Context());
        _primary = actions.FirstOrDefault(a => a.IsPrimaryAction && !a.Disabled && a.ClickHandler != null);
    }

    private ListItemModelActionContext<TListModel> Context() => new() { Model = Item.Model, DataSource = DataSource };

    protected async Task OnClick_Item()
    {
        if (_primary != null && Item != null && Item.Model != null)
            await ActionButtons.Run(_primary, Context(), Services);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || Item == null || Item.Model == null)
            return;
        builder.OpenComponent<CascadingValue<EntityListItem<TListModel>>>(0);
        builder.AddComponentParameter(1, "Value", Item);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenElement(0, "list-item");
            b.AddAttribute(1, "item-type", ItemMode.ToString().cssformat());
            b.AddAttribute(2, "has-action", HasClickEvent);
            b.AddAttribute(3, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = true));
            b.AddAttribute(4, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = false));
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));
            b.OpenComponent<ListItemProperties<TListModel>>(6);
            b.AddComponentParameter(7, "Item", Item.Model);
            b.AddComponentParameter(8, "ViewType", ItemMode);
            b.CloseComponent();
            b.OpenElement(9, "item-actions-container");
            b.AddEventStopPropagationAttribute(10, "onclick", true);
            b.AddEventStopPropagationAttribute(11, "onmouseover", true);
            b.OpenComponent<ListItemActions<TListModel>>(12);
            b.SetKey(Item.Model);
            b.AddComponentParameter(13, "Model", Item.Model);
            b.AddComponentParameter(14, "IconOnly", true);
            b.AddComponentParameter(15, "FocusPrimaryAction", _focusPrimaryAction);
            b.CloseComponent();
            b.CloseElement();
            b.CloseElement();
        }));
        builder.CloseComponent();
    }
}

/// <summary>A row's buttons from ActionProvider&lt;ListItemModelActionContext&lt;TListModel&gt;&gt;.</summary>
public class ListItemActions<TListModel> : BreezerComponentBase
{
    private List<UIAction<ListItemModelActionContext<TListModel>>> _actions;
    private object _actionsFor;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TListModel Model { get; set; }

    [Parameter] public bool IconOnly { get; set; }

    [Parameter] public bool FocusPrimaryAction { get; set; }

    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    protected override async Task OnParametersSetAsync()
    {
        if (Model == null || ReferenceEquals(Model, _actionsFor))
            return;
        _actionsFor = Model;
        _actions = await ActionButtons.Load(Services.GetService<ActionProvider<ListItemModelActionContext<TListModel>>>(), Context());
    }

    private ListItemModelActionContext<TListModel> Context() => new() { Model = Model, DataSource = DataSource };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            ActionButtons.Render(builder, this, Services, "list-item-actions", _actions, Context, IconOnly, FocusPrimaryAction);
    }
}

/// <summary>A row's cells: one per list property (with its label in table view).</summary>
public class ListItemProperties<TListModel> : BreezerComponentBase
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TListModel Item { get; set; }

    [Parameter] public ListItemMode ViewType { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        foreach (var property in Services.GetRequiredService<IListItemPropertyProvider<TListModel>>().ListItemProperties())
        {
            builder.OpenElement(0, "item-property-container");
            builder.AddAttribute(1, "property", property.Name.cssformat());
            if (ViewType == ListItemMode.Table || ViewType == ListItemMode.Card)
            {
                builder.OpenElement(2, "label");
                builder.AddContent(3, PropertyFragments.Metadata(property, Services).Label);
                builder.AddContent(4, ":");
                builder.CloseElement();
            }
            builder.OpenComponent<ListItemProperty<TListModel>>(5);
            builder.AddComponentParameter(6, "Property", property);
            builder.AddComponentParameter(7, "Item", Item);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}

/// <summary>One cell: the property's value through its configured summary component, else SummaryFor&lt;T&gt;.</summary>
public class ListItemProperty<TListModel> : BreezerComponentBase
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public PropertyInfo Property { get; set; }

    [Parameter] public TListModel Item { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || Property == null || Item == null)
            return;
        builder.AddContent(0, PropertyFragments.Summary(Property.GetValue(Item), Property.PropertyType, PropertyFragments.Metadata(Property, Services).SummaryComponentType));
    }
}

/// <summary>The column headers, then the actions column.</summary>
public class ListItemsGridHeader<TListModel> : BreezerComponentBase
{
    [Inject] private IServiceProvider Services { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "list-items-grid-header");
        foreach (var property in Services.GetRequiredService<IListItemPropertyProvider<TListModel>>().ListItemProperties())
        {
            builder.OpenComponent<ListItemsGridHeaderProperty<TListModel>>(1);
            builder.AddComponentParameter(2, "Property", property);
            builder.CloseComponent();
        }
        builder.AddMarkupContent(3, "<actions-header></actions-header>");
        builder.CloseElement();
    }
}

/// <summary>A column header; a click orders the list by that column (again: the other way).</summary>
public class ListItemsGridHeaderProperty<TListModel> : BreezerComponentBase
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public PropertyInfo Property { get; set; }

    [CascadingParameter] public IListDataSource<TListModel> DataSource { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder) || Property == null)
            return;
        var order = DataSource?.Order;
        var sorted = order != null && order.PropertyName == Property.Name;
        builder.OpenElement(0, "list-items-grid-header-property");
        builder.AddAttribute(1, "property", Property.Name.cssformat());
        if (DataSource != null && ModelReflection.IsSimple(Property.PropertyType))
        {
            builder.AddAttribute(2, "sortable", true);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            {
                DataSource.Order = new Breezer.Web.Shared.Models.Ordering.OrderInfoModel(Property.Name,
                    sorted && order.Direction == System.ComponentModel.ListSortDirection.Ascending
                        ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
                return DataSource.Search();
            }));
        }
        builder.AddContent(4, PropertyFragments.Metadata(Property, Services).Label);
        if (sorted)
            builder.AddMarkupContent(5, order.Direction == System.ComponentModel.ListSortDirection.Ascending
                ? " <i class=\"fa-solid fa-sort-up\"></i>" : " <i class=\"fa-solid fa-sort-down\"></i>");
        builder.CloseElement();
    }
}

public class ListItemsLoading<T> : BreezerComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "list-items-loading");
        builder.OpenComponent<LoadingSpinner>(1);
        builder.CloseComponent();
        builder.CloseElement();
    }
}

public class ListItemsNoData<T> : BreezerComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            builder.AddMarkupContent(0, "<list-items-no-data>No items found</list-items-no-data>");
    }
}
