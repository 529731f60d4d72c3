/*
 * Shows an editable table of data plot series bound to a list Value. A header holds a Create
 * button; below it is either a no-data placeholder or one row per series with name, min and max
 * limits, a themed color swatch and edit and delete icons. Create and edit open modals through the
 * injected service, while delete acts at once. Every action changes the bound list or its items in
 * place rather than replacing the list, then calls OnRefresh so the owner can re-render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components.Forms.EditorFor;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[Authorize]
public class DataPlotSeriesEditableList : EditorFor<List<DataPlotSeriesEditRetrieveModel>>
{
    private const string CssScope = "b-djnmgvjkv1";

    /// <summary>
    /// Called after every create, edit and delete, including cancelled ones.
    /// EditorForClinicalReportPlot passes its own StateHasChanged here.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public Action OnRefresh { get; set; }

    /// <summary>
    /// Supplies the current theme, used to turn each series color into a CSS color code at render
    /// time.
    /// </summary>
    [Inject]
    private ThemeManager _themeManager { get; set; }

    [Inject]
    private DataPlotSeriesInsertUpdateModalService _modalService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "local-editable-data-plot-series-list");
        builder.AddAttribute(1, CssScope);

        builder.OpenElement(2, "local-editable-data-plot-series-list-header");
        builder.AddAttribute(3, CssScope);
        builder.AddMarkupContent(4, "<h3 b-djnmgvjkv1>Plot Series</h3>\r\n\t\t");
        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCreate));
        // In HTML a button with no type attribute submits an enclosing form. Preventing the
        // default keeps Create from submitting the surrounding edit form, and stopping propagation
        // keeps the click from reaching ancestor handlers.
        builder.AddEventStopPropagationAttribute(7, "onclick", true);
        builder.AddEventPreventDefaultAttribute(8, "onclick", true);
        builder.AddAttribute(9, CssScope);
        builder.OpenElement(10, "i");
        builder.AddAttribute(11, "class", SyritecIconConstants.Add);
        builder.AddAttribute(12, CssScope);
        builder.CloseElement();
        builder.AddMarkupContent(13, " Create\r\n\t\t");
        builder.CloseElement();
        builder.CloseElement();

        // Value must not be null, or Count throws. An empty list renders the placeholder instead
        // of the grid and its header.
        if (Value.Count == 0)
        {
            builder.OpenComponent<ListItemsNoData<DataPlotSeriesEditRetrieveModel>>(14);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(15, "local-editable-data-plot-series-list-items");
            builder.AddAttribute(16, CssScope);
            builder.AddMarkupContent(17, "<list-items-grid-header b-djnmgvjkv1><local-editable-data-plot-series-list-item-header b-djnmgvjkv1>Series Name</local-editable-data-plot-series-list-item-header>\r\n\t\t\t\t<local-editable-data-plot-series-list-item-header b-djnmgvjkv1>Min Plot Limit</local-editable-data-plot-series-list-item-header>\r\n\t\t\t\t<local-editable-data-plot-series-list-item-header b-djnmgvjkv1>Max Plot Limit</local-editable-data-plot-series-list-item-header>\r\n\t\t\t\t<local-editable-data-plot-series-list-item-header b-djnmgvjkv1>Color</local-editable-data-plot-series-list-item-header>\r\n\t\t\t\t<local-editable-data-plot-series-list-item-header b-djnmgvjkv1></local-editable-data-plot-series-list-item-header></list-items-grid-header>");

            foreach (DataPlotSeriesEditRetrieveModel item in Value)
            {
                builder.OpenElement(18, "list-item");
                builder.AddAttribute(19, CssScope);

                builder.OpenElement(20, "item-property");
                builder.AddAttribute(21, CssScope);
                builder.AddContent(22, item.Series.Name);
                builder.CloseElement();
                builder.AddMarkupContent(23, "\r\n\t\t\t\t\t");

                builder.OpenElement(24, "item-property");
                builder.AddAttribute(25, CssScope);
                // A null limit shows as "-"; otherwise the value's ToString output is shown.
                builder.AddContent(26, item.MinPlotLimit?.ToString() ?? "-");
                builder.CloseElement();
                builder.AddMarkupContent(27, "\r\n\t\t\t\t\t");

                builder.OpenElement(28, "item-property");
                builder.AddAttribute(29, CssScope);
                builder.AddContent(30, item.MaxPlotLimit?.ToString() ?? "-");
                builder.CloseElement();
                builder.AddMarkupContent(31, "\r\n\t\t\t\t\t");

                builder.OpenElement(32, "item-property");
                builder.AddAttribute(33, CssScope);
                builder.OpenElement(34, "syritec-pill");
                // The color is resolved against the theme during each render, so a theme change
                // appears only when this component renders again.
                builder.AddAttribute(35, "style", "background-color: " + item.Color.GetThemedColorWebCode(_themeManager.Theme));
                builder.AddAttribute(36, CssScope);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(37, "\r\n\t\t\t\t\t");

                builder.OpenElement(38, "item-property");
                builder.AddAttribute(39, CssScope);
                builder.OpenElement(40, "actions");
                builder.AddAttribute(41, CssScope);
                builder.OpenElement(42, "i");
                builder.AddAttribute(43, "class", SyritecIconConstants.Edit);
                // The foreach variable is a new variable on every pass, so each row's edit and
                // delete handlers capture their own series.
                builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await OnEdit(item)));
                builder.AddAttribute(45, CssScope);
                builder.CloseElement();
                builder.AddMarkupContent(46, "\r\n\t\t\t\t\t\t\t");
                builder.OpenElement(47, "i");
                builder.AddAttribute(48, "class", SyritecIconConstants.Delete);
                builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDelete(item)));
                builder.AddAttribute(50, CssScope);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Removes the first element equal to series under the model's equality. If none matches, the
    /// list is unchanged but OnRefresh still runs. There is no confirmation step.
    /// </summary>
    protected void OnDelete(DataPlotSeriesEditRetrieveModel series)
    {
        Value.Remove(series);
        OnRefresh();
    }

    /// <summary>
    /// The result of LaunchUpdateModal is not used, so the row reflects only changes made to this
    /// same object. OnRefresh runs whether the modal was saved or dismissed.
    /// </summary>
    protected async Task OnEdit(DataPlotSeriesEditRetrieveModel series)
    {
        await _modalService.LaunchUpdateModal(series);
        OnRefresh();
    }

    /// <summary>
    /// A null result from the insert modal is treated as cancelled and adds nothing. A non-null
    /// series is appended at the end of the list. OnRefresh runs in both cases.
    /// </summary>
    protected async Task OnCreate()
    {
        DataPlotSeriesEditRetrieveModel? newSeries = await _modalService.LaunchInsertModal();
        if (newSeries != null)
        {
            Value.Add(newSeries);
        }

        OnRefresh();
    }
}
