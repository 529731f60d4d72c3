/*
 * Supplies the actions for editing a data plot series by forwarding to an injected auto-update
 * helper typed by the series config, model and update model. The empty concrete subclass is the
 * type to use.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotSeriesUpdateActionProvider
        : ActionProvider<UpdateModelActionContext<DataPlotSeriesModel>>
    {
        [Inject]
        public required AutoUpdateActionHelper<DataPlotSeriesWebEntityConfig, DataPlotSeriesModel, DataPlotSeriesUpdateModel> AutoActionHelper { protected get; init; }
        
        /// <summary>
        /// The update context, including the record being edited, plays no part; the helper alone
        /// decides the list, which is returned as a completed task.
        /// </summary>
        public override Task<List<UIAction<UpdateModelActionContext<DataPlotSeriesModel>>>> GetActions(
            UpdateModelActionContext<DataPlotSeriesModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
        public class DataPlotSeriesUpdateActionProvider : BaseDataPlotSeriesUpdateActionProvider;
}
