/*
 * Supplies the per-row actions on the data plot series list. The abstract base forwards to an
 * injected list-item helper that, unlike the list-level helper, is also typed by the series update
 * model.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotSeriesListItemActionProvider
        : ActionProvider<ListItemModelActionContext<DataPlotSeriesModel>>
    {
        /// <summary>
        /// Set once at construction through the required init accessor; reading it is limited to
        /// this class and its subclasses.
        /// </summary>
        [Inject]
        public required AutoListItemActionHelper<DataPlotSeriesWebEntityConfig, DataPlotSeriesModel, DataPlotSeriesUpdateModel, AutoDataPlotSeriesListPage> AutoActionHelper { protected get; init; }

        /// <summary>
        /// The row context is not passed on, so each row gets whatever the helper returns,
        /// regardless of which item it is.
        /// </summary>
        public override Task<List<UIAction<ListItemModelActionContext<DataPlotSeriesModel>>>> GetActions(
            ListItemModelActionContext<DataPlotSeriesModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
        public class DataPlotSeriesListItemActionProvider : BaseDataPlotSeriesListItemActionProvider;
}
