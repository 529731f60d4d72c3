/*
 * Renders the plot tabs of the selected data page, showing a gear on each tab and an Add Plot
 * button only when the page is not read-only. Choosing a tab sets SelectedPlot and raises
 * SelectedPlotChanged. Adding or editing opens DataPlotModal with the page id and raises
 * PlotTabsChanged once the modal closes.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Mapping;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components.Trends;

[Authorize]
public class TrendsPlotSelect : ComponentBase
{
    [Parameter]
    public DataPlotModel SelectedPlot { get; set; }

    [Parameter]
    public EventCallback<DataPlotModel> SelectedPlotChanged { get; set; }

    [Parameter]
    public DataPageListModel SelectedPage { get; set; }

    [Parameter]
    public EventCallback PlotTabsChanged { get; set; }

    [Inject]
    public IModalService _modalService { get; set; }

    [Inject]
    public BreezerMapper _breezerMapper { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "plot-select");

        // SelectedPage must be set, because it is dereferenced here and below; a null Plots list
        // simply renders no tabs.
        foreach (var plotTab in SelectedPage.Plots ?? new List<DataPlotModel>())
        {
            builder.OpenElement(1, "button");
            builder.AddAttribute(2, "class", "tab-button " + (plotTab == SelectedPlot ? "selected" : ""));
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectPlotTab(plotTab)));
            builder.AddMarkupContent(4, "<i class=\"fa-solid fa-wave-pulse\"></i>\r\n            ");
            builder.AddContent(5, plotTab.Name);

            // Editability comes from the page rather than the plot, so one flag controls every
            // gear and the Add Plot button.
            if (!SelectedPage.IsReadOnly)
            {
                builder.OpenElement(6, "action");
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditDataPlot(true, plotTab)));
                builder.AddMarkupContent(8, "<i class=\"fa-solid fa-gear\"></i>");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        if (!SelectedPage.IsReadOnly)
        {
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "class", "tab-button new-plot-button");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditDataPlot(false)));
            builder.AddMarkupContent(12, "<i class=\"fa-solid fa-plus\"></i> Add Plot");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private async Task SelectPlotTab(DataPlotModel dataPlot)
    {
        // Clicking the tab that is already selected raises no event.
        if (SelectedPlot != dataPlot)
        {
            SelectedPlot = dataPlot;

            await SelectedPlotChanged.InvokeAsync(SelectedPlot);
        }
    }

    private async Task AddOrEditDataPlot(bool updatingModel, DataPlotModel? plot = null)
    {
        var parameters = new ModalParameters();

        var dataPlotUpdateModel = await _breezerMapper.Map<DataPlotModel, DataPlotUpdateModel>(plot, "");

        // For an edit the modal gets the mapped update model, an object separate from the
        // DataPlotModel in this tab list; for an add it gets a blank model.
        parameters.Add(nameof(DataPlotUpdateModel), updatingModel ? dataPlotUpdateModel : new DataPlotUpdateModel());

        // DataPlotModal copies this id onto the model when it initializes, which ties a new plot
        // to the current page.
        parameters.Add(nameof(DataPlotModal.ParentPage), SelectedPage.Id);

        // Result completes on save, delete or cancel alike, so PlotTabsChanged fires in every
        // case.
        await _modalService.Show<DataPlotModal>(updatingModel ? "Edit Data Plot" : "Add Data Plot", parameters).Result;

        await PlotTabsChanged.InvokeAsync();
    }
}
