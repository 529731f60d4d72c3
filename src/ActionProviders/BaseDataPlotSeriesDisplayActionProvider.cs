/*
 * Supplies the actions for a displayed data plot series. The abstract base forwards to an injected
 * auto-display helper typed by the series config, display model and page, and the empty concrete
 * subclass is the usable type.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotSeriesDisplayActionProvider
        : ActionProvider<DisplayModelActionContext<DataPlotSeriesDisplayModel>>
    {
        /// <summary>
        /// Because it is required and init-only, the helper must be set when the object is created
        /// and cannot be swapped later; only this class and subclasses can read it.
        /// </summary>
        [Inject]
        public required AutoDisplayActionHelper<DataPlotSeriesWebEntityConfig, DataPlotSeriesDisplayModel, AutoDataPlotSeriesDisplayPage> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// Nothing is awaited: the helper's list is built synchronously and returned as a completed
        /// task.
        /// </summary>
        public override Task<List<UIAction<DisplayModelActionContext<DataPlotSeriesDisplayModel>>>> GetActions(
            DisplayModelActionContext<DataPlotSeriesDisplayModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }

    public class DataPlotSeriesDisplayActionProvider
        : BaseDataPlotSeriesDisplayActionProvider;
}
