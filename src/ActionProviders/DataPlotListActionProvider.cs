/*
 * Produces the page-level actions of the data plot list by asking an injected list helper typed
 * with the plot config, the plot model and the plot list page.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Common.Models;
using Breezer.Web.Shared.WebEntity.Config;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseDataPlotListActionProvider : ActionProvider<ListActionContext<DataPlotModel>>
{
    [Inject]
    public required AutoListActionHelper<DataPlotWebEntityConfig, DataPlotModel, AutoDataPlotListPage> AutoActionHelper { protected get; init; }
	
    /// <summary>
    /// Context goes unused; the helper's list is wrapped in an already completed task, so callers
    /// awaiting it never wait.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<DataPlotModel>>>> GetActions(ListActionContext<DataPlotModel> context)
    {
        var actions = AutoActionHelper.GetActions();
    	
        return Task.FromResult(actions);
    }
}

public class DataPlotListActionProvider : BaseDataPlotListActionProvider
{
}
