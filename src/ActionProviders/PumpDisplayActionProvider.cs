/*
 * Builds the actions for the pump display screen by handing the request to an injected display
 * helper typed with the pump config, display model and display page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.Shared.WebEntity.Config;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePumpDisplayActionProvider : ActionProvider<DisplayModelActionContext<PumpDisplayModel>>
{
    /// <summary>
    /// The required init property must be filled at creation; subclasses alone can read it through
    /// the protected getter.
    /// </summary>
    [Inject]
    public required AutoDisplayActionHelper<PumpWebEntityConfig, PumpDisplayModel, AutoPumpDisplayPage> AutoActionHelper { protected get; init; }
	
    public override Task<List<UIAction<DisplayModelActionContext<PumpDisplayModel>>>> GetActions(DisplayModelActionContext<PumpDisplayModel> context)
    {
        var actions = AutoActionHelper.GetActions();
    	
        return Task.FromResult(actions);
    }
}

public class PumpDisplayActionProvider : BasePumpDisplayActionProvider
{
}
