/*
 * Provides the actions for inserting a data page, taking them from an injected insert helper typed
 * with the config, the edit-retrieve model and the update model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseDataPageInsertActionProvider : ActionProvider<InsertModelActionContext<DataPageEditRetrieveModel>>
{
    /// <summary>
    /// Being required and init-only, it has to be set when the provider is created, and only
    /// subclasses can read it.
    /// </summary>
    [Inject]
    public required AutoInsertActionHelper<DataPageWebEntityConfig, DataPageEditRetrieveModel, DataPageUpdateModel> AutoActionHelper { protected get; init; }

    public override Task<List<UIAction<InsertModelActionContext<DataPageEditRetrieveModel>>>> GetActions(InsertModelActionContext<DataPageEditRetrieveModel> context)
    {
        var actions = this.AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class DataPageInsertActionProvider : BaseDataPageInsertActionProvider
{
}
