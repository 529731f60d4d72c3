/*
 * Builds the actions for the data page display screen by passing the work to an injected helper
 * typed with the data page config, display model and display page.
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

public abstract class BaseDataPageDisplayActionProvider : ActionProvider<DisplayModelActionContext<DataPageDisplayModel>>
{
    [Inject]
    public required AutoDisplayActionHelper<DataPageWebEntityConfig, DataPageDisplayModel, AutoDataPageDisplayPage> AutoActionHelper { protected get; init; }
	
    /// <summary>
    /// Ignores the context, so each call yields the helper's list as is, wrapped in an already
    /// finished task.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<DataPageDisplayModel>>>> GetActions(DisplayModelActionContext<DataPageDisplayModel> context)
    {
        var actions = AutoActionHelper.GetActions();
    	
        return Task.FromResult(actions);
    }
}

public class DataPageDisplayActionProvider : BaseDataPageDisplayActionProvider
{
}
