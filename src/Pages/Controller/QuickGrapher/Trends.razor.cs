/*
 * Lists the data pages of the trend-data type when the page starts, then picks the first page and
 * the first plot already attached to that page. The two refresh methods reload the selected page's
 * plots and the selected plot's series, so they need _selectedPage or _selectedPlot to be set.
 * Plots wraps the single selected plot, and RequiredSeriesIds reads from it.
 */
using SyriTec.DataViewer.Common.Extensions;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components.Trends;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using NodaTime.Extensions;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Web.UI.Pages.Controller.QuickGrapher
{
    [Authorize]
    [Route("/QuickGrapher/{ControllerId:guid}/Trends/")]
    public partial class Trends : BaseControllerPage
    {
        [Inject] public required IDataPageListModelService _dataPageListModelService { private get; init; }
        [Inject] public required IDataPlotListModelService _dataPlotListModelService { private get; init; }
        [Inject] public required IDataPlotSeriesListModelService _dataPlotSeriesListModelService { private get; init; }

        private List<DataPageListModel> _pageOptions;
        private DataPageListModel _selectedPage;

        /// <summary>
        /// Always holds exactly one entry, the current _selectedPlot, even when that is null.
        /// </summary>
        private List<DataPlotModel> Plots => new List<DataPlotModel> { _selectedPlot };

        /// <summary>
        /// Duplicate series across plot series collapse into one id, since the result is a set;
        /// needs _selectedPlot and its PlotSeries to be non-null.
        /// </summary>
        private HashSet<Guid> RequiredSeriesIds => Plots.SelectMany(pl => pl.PlotSeries).Select(ps => ps.Series.Id).ToHashSet();

        private DataPlotModel _selectedPlot;


        private async Task LoadPageOptionsAsync()
        {
            var ret = await _dataPageListModelService.List(new DataPageFilterModel { PageType = new() { DataPageType.TrendData } });
            _pageOptions = ret.Items;
        }

        private async Task RefreshPlotTabsAsync()
        {
            var filter = new DataPlotFilterModel
            {
                ParentPage = new()
                {
                    new() { Id = _selectedPage.Id }
                }
            };

            // Replaces the page's plot list wholesale with the service result, so _selectedPlot
            // may now refer to an object no longer in that list.
            _selectedPage.Plots = (await _dataPlotListModelService.List(filter)).Items;
        }

        private async Task RefreshPlotDetailsAsync()
        {
            var filter = new DataPlotSeriesFilterModel
            {
                ParentPlot = new()
                {
                    new() { Id = _selectedPlot.Id }
                }
            };

            // Overwrites the series on the selected plot object itself, which RequiredSeriesIds
            // then reads through Plots.
            _selectedPlot.PlotSeries = (await _dataPlotSeriesListModelService.List(filter)).Items;
        }


        protected override async Task OnInitializedAsync()
        {
            await LoadPageOptionsAsync();
            // An empty or null option list leaves both selections null rather than throwing,
            // thanks to FirstOrDefault and the null-conditional reads.
            _selectedPage = _pageOptions?.FirstOrDefault();
            _selectedPlot = _selectedPage?.Plots?.FirstOrDefault();
            // Asks Blazor to re-render now that the selections, set after an awaited call, are
            // known.
            StateHasChanged();
        }

    }
}
