/*
 * Renders one row of a clinical report plot list as a hand-built Blazor render tree. The row's
 * Item is cascaded to the content below it, which is a list-item element holding the plot name,
 * optional Primary and Syritec Only pills, the display order, the contained series count and an
 * icon-only actions component. Hovering the row sets a private flag, and each render passes that
 * flag to the actions component as FocusPrimaryAction.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms.SummaryFor;

namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[Authorize]
public class ClinicalReportPlotListItem : ListItem<ClinicalReportPlotListModel>
{
    /// <summary>
    /// CSS isolation token added as a bare attribute to every element so the scoped styles match.
    /// The same token is written literally inside both pill markup strings, so changing it here
    /// means changing those strings too.
    /// </summary>
    private const string CssScope = "b-1em664fdcy";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Makes Item available to any descendant that declares a matching cascading parameter,
        // without passing it explicitly.
        builder.OpenComponent<CascadingValue<EntityListItem<ClinicalReportPlotListModel>>>(0);
        builder.AddAttribute(1, "Value", Item);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildItemContent);
        builder.CloseComponent();
    }

    private void BuildItemContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "list-item");
        // default(ListItemMode) is the enum's zero value, so item-type is the same string for
        // every row this component renders.
        builder.AddAttribute(4, "item-type", default(ListItemMode).ToString().cssformat());
        builder.AddAttribute(5, "has-action", HasClickEvent);
        // Callbacks created with this as the receiver re-render the component after they run. The
        // new flag value therefore reaches ListItemActions on the next render.
        builder.AddAttribute(6, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = true));
        builder.AddAttribute(7, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = false));
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));
        builder.AddAttribute(9, CssScope);

        builder.OpenComponent<SummaryFor<string>>(10);
        builder.AddAttribute(11, "Value", Item.Model.Name);
        builder.CloseComponent();
        builder.AddMarkupContent(12, " \r\n        ");

        builder.OpenElement(13, "summary-for");
        builder.AddAttribute(14, CssScope);
        // The summary-for element is emitted whether or not the flag is set; only the pill inside
        // it is conditional, so every row keeps the same number of cells.
        if (Item.Model.IsPrimary)
        {
            builder.AddMarkupContent(15, "<syritec-pill class=\"primary\" b-1em664fdcy>Primary</syritec-pill>");
        }
        builder.CloseElement();
        builder.AddMarkupContent(16, "\r\n        ");

        builder.OpenElement(17, "summary-for");
        builder.AddAttribute(18, CssScope);
        if (Item.Model.IsSyritecOnly)
        {
            builder.AddMarkupContent(19, "<syritec-pill class=\"syritec-only\" b-1em664fdcy>Syritec Only</syritec-pill>");
        }
        builder.CloseElement();
        builder.AddMarkupContent(20, "\r\n        ");

        builder.OpenComponent<SummaryFor<int>>(21);
        builder.AddAttribute(22, "Value", Item.Model.DisplayOrder);
        builder.CloseComponent();
        builder.AddMarkupContent(23, "\r\n        ");

        builder.OpenComponent<SummaryFor<int>>(24);
        builder.AddAttribute(25, "Value", Item.Model.ContainedSeries);
        builder.CloseComponent();
        builder.AddMarkupContent(26, " \r\n\r\n        ");

        builder.OpenElement(27, "item-actions-container");
        // Stops mouseover and click events inside the actions area from bubbling to the row, so
        // using an action does not also run OnClick_Item. Mouseout is not stopped and still
        // reaches the row.
        builder.AddEventStopPropagationAttribute(28, "onmouseover", true);
        builder.AddEventStopPropagationAttribute(29, "onclick", true);
        builder.AddAttribute(30, CssScope);
        builder.OpenComponent<ListItemActions<ClinicalReportPlotListModel>>(31);
        builder.AddAttribute(32, "Model", Item.Model);
        builder.AddAttribute(33, "IconOnly", true);
        builder.AddAttribute(34, "FocusPrimaryAction", _focusPrimaryAction);
        // Keys the actions component by its model object, so when rows are reordered Blazor
        // matches component instances by model instead of by position.
        builder.SetKey(Item.Model);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }
}
