/*
 * Supplies the actions for inserting a data plot series by delegating to an injected auto-insert
 * helper typed by the series config, the series model and its update model. The concrete subclass
 * inherits this unchanged.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Popup;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotSeriesInsertActionProvider
        : ActionProvider<InsertModelActionContext<DataPlotSeriesModel>>
    {
        [Inject]
        public required AutoInsertActionHelper<DataPlotSeriesWebEntityConfig, DataPlotSeriesModel, DataPlotSeriesUpdateModel> AutoActionHelper { protected get; init; }
        
        /// <summary>
        /// The insert context is not handed to the helper, so the action list does not vary with
        /// the record being entered.
        /// </summary>
        public override Task<List<UIAction<InsertModelActionContext<DataPlotSeriesModel>>>> GetActions(
            InsertModelActionContext<DataPlotSeriesModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
        public class DataPlotSeriesInsertActionProvider : BaseDataPlotSeriesInsertActionProvider;
}
