/*
 * Gives the data page list screen its page-level actions by asking an injected list helper typed
 * with the config, list model and list page.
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

public abstract class BaseDataPageListActionProvider : ActionProvider<ListActionContext<DataPageListModel>>
{
    [Inject]
    public required AutoListActionHelper<DataPageWebEntityConfig, DataPageListModel, AutoDataPageListPage> AutoActionHelper { protected get; init; }
	
    /// <summary>
    /// No await happens here: the helper's list is returned at once through a completed task, and
    /// the context argument is left unused.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<DataPageListModel>>>> GetActions(ListActionContext<DataPageListModel> context)
    {
        var actions = AutoActionHelper.GetActions();
    	
        return Task.FromResult(actions);
    }
}

public class DataPageListActionProvider : BaseDataPageListActionProvider
{
}
