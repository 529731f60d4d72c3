/*
 * Supplies the page-level actions for the data plot series list by forwarding to an injected
 * auto-list helper. Subclasses can override GetActions, and the empty subclass uses the base as it
 * is.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotSeriesListActionProvider
        : ActionProvider<ListActionContext<DataPlotSeriesModel>>
    {
        [Inject]
        public required AutoListActionHelper<DataPlotSeriesWebEntityConfig, DataPlotSeriesModel, AutoDataPlotSeriesListPage> AutoActionHelper { protected get; init; }

        /// <summary>
        /// Returns the helper's list in a completed task without passing on the list context.
        /// </summary>
        public override Task<List<UIAction<ListActionContext<DataPlotSeriesModel>>>> GetActions(
            ListActionContext<DataPlotSeriesModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
        public class DataPlotSeriesListActionProvider : BaseDataPlotSeriesListActionProvider;
}
