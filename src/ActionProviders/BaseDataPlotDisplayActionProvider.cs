/*
 * Supplies the actions shown for a displayed data plot by forwarding to an injected auto-display
 * helper. The abstract base holds all the wiring, and the concrete subclass adds nothing, so it
 * can be used as it stands.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BaseDataPlotDisplayActionProvider
        : ActionProvider<DisplayModelActionContext<DataPlotModel>>
    {
        [Inject]
        public required AutoDisplayActionHelper<DataPlotWebEntityConfig, DataPlotModel, AutoDataPlotDisplayPage> AutoActionHelper { protected get; init; }
        
        /// <summary>
        /// The context is not passed to the helper, so every display context gets the helper's
        /// list, wrapped in an already completed task.
        /// </summary>
        public override Task<List<UIAction<DisplayModelActionContext<DataPlotModel>>>> GetActions(
            DisplayModelActionContext<DataPlotModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
    public class DataPlotDisplayActionProvider : BaseDataPlotDisplayActionProvider;
}
