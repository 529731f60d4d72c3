/*
 * Builds a legend from Plot.PlotSeries through PlotLegend, coloring each series for the current
 * theme and marking it selected when it is in VisibleSeries. Clicking an item passes its
 * DataPlotSeriesModel to SeriesClicked. When not ReadOnly, the edit and Add actions open
 * DataPlotSeriesModal, and a saved series raises the cascaded PlotDataChanged so an ancestor can
 * react. A ThemeChanged subscription is added in OnInitialized and removed in Dispose; it
 * re-renders the legend so the colors follow the theme.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Plotting.Layout;
using SyriTec.DataViewer.Web.UI.Components.Graph.Series;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Legend
{
    [Authorize]
    public class SeriesPlotLegend : ComponentBase, IDisposable
    {
        [Inject] 
        public IModalService _modalService { get; set; }

        [Inject]
        public ThemeManager _themeManager { get; set; }

        [Parameter, EditorRequired]
        public required DataPlotModel Plot { get; set; }

        [Parameter]
        public bool ReadOnly { get; set; }

        [Parameter]
        public bool Compact { get; set; }

        [Parameter]
        public ISet<DataPlotSeriesModel> VisibleSeries { get; set; }

        [Parameter]
        public EventCallback<DataPlotSeriesModel> SeriesClicked { get; set; }

        [CascadingParameter(Name = "PlotDataChanged")]
        public EventCallback PlotDataChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PlotLegend>(0);
            builder.AddAttribute(1, "ReadOnly", ReadOnly);
            builder.AddAttribute(2, "Compact", Compact);
            builder.AddAttribute(3, "LegendModels", GetLegendModels());
            // The 'as' cast turns the null sent by the Add button into a null series, which
            // AddOrEditSeries treats as a new series.
            builder.AddAttribute(4, "AddOrEditLegendModel", EventCallback.Factory.Create<IPlotLegendModel>(this, legendModel => AddOrEditSeries((legendModel as SeriesPlotLegendModel)?.Series)));
            // A hard cast is enough here because every model comes from GetLegendModels.
            builder.AddAttribute(5, "LegendModelClicked", EventCallback.Factory.Create<IPlotLegendModel>(this, legendModel => OnSeriesClicked(((SeriesPlotLegendModel)legendModel).Series)));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            _themeManager.ThemeChanged += HandleThemeChanged;
        }

        public void Dispose()
        {
            // Unsubscribing here stops a longer-lived ThemeManager from calling into this
            // component after it is disposed.
            _themeManager.ThemeChanged -= HandleThemeChanged;
        }

        private List<IPlotLegendModel> GetLegendModels()
        {
            List<IPlotLegendModel> plotLegendList = new();
            // Colors are recomputed from _themeManager.Theme on every render, which is why a theme
            // change only needs a re-render.
            plotLegendList.AddRange(Plot.PlotSeries.Select(series => new SeriesPlotLegendModel
            {
                Series = series,
                Color = series.Color.GetThemedColor(_themeManager.Theme),
                Selected = VisibleSeries.Contains(series)
            }).ToList());
            return plotLegendList;
        }

        private void HandleThemeChanged(object sender, Theme theme)
        {
            // InvokeAsync moves the re-render onto the renderer's context, since the event can be
            // raised from outside it.
            InvokeAsync(StateHasChanged);
        }

        private async Task OnSeriesClicked(DataPlotSeriesModel series)
        {
            if (SeriesClicked.HasDelegate)
            {
                await SeriesClicked.InvokeAsync(series);
            }
        }


        private async Task AddOrEditSeries(DataPlotSeriesModel series = null)
        {
            var update = series != null;
            var parameters = new ModalParameters();
            parameters.Add(nameof(DataPlotSeriesModal.DataPlotSeriesModel), series ?? new DataPlotSeriesModel());
            parameters.Add(nameof(DataPlotSeriesModal.Plot), Plot);

            var modalResult = await _modalService.Show<DataPlotSeriesModal>(update ? "Edit Data Series" : "Add Data Series", parameters).Result;
            // Only a successful save returns a DataPlotSeriesModel. A cancel closes the modal
            // without one, so nothing is raised.
            if (modalResult.Data is DataPlotSeriesModel)
            {
                if (PlotDataChanged.HasDelegate)
                {
                    // Update
                    await PlotDataChanged.InvokeAsync();
                }
            }
        }
    }
}
