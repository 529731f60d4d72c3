/*
 * Provides the page-level actions of the pump list through an injected list helper typed with the
 * pump config, list model and list page.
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

public abstract class BasePumpListActionProvider : ActionProvider<ListActionContext<PumpListModel>>
{
    [Inject]
    public required AutoListActionHelper<PumpWebEntityConfig, PumpListModel, AutoPumpListPage> AutoActionHelper { protected get; init; }
	
    /// <summary>
    /// Returns the helper's list unchanged and at once, so nothing in the context affects which
    /// actions appear.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<PumpListModel>>>> GetActions(ListActionContext<PumpListModel> context)
    {
        var actions = AutoActionHelper.GetActions();
    	
        return Task.FromResult(actions);
    }
}

public class PumpListActionProvider : BasePumpListActionProvider
{
}
