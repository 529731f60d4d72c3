/*
 * Returns the actions for editing an existing data page, all produced by an injected update helper
 * typed with the config, edit-retrieve model and update model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseDataPageUpdateActionProvider : ActionProvider<UpdateModelActionContext<DataPageEditRetrieveModel>>
{
    [Inject]
    public required AutoUpdateActionHelper<DataPageWebEntityConfig, DataPageEditRetrieveModel, DataPageUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is not consulted, so nothing about the record being edited changes the result;
    /// the helper's list comes back in a finished task.
    /// </summary>
    public override Task<List<UIAction<UpdateModelActionContext<DataPageEditRetrieveModel>>>> GetActions(UpdateModelActionContext<DataPageEditRetrieveModel> context)
    {
        var actions = this.AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class DataPageUpdateActionProvider : BaseDataPageUpdateActionProvider
{
}
