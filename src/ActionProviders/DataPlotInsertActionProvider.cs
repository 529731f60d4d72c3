/*
 * Supplies the actions for inserting a data plot by delegating to an injected insert helper typed
 * with the plot config, edit-retrieve model and update model.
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

public abstract class BaseDataPlotInsertActionProvider : ActionProvider<InsertModelActionContext<DataPlotEditRetrieveModel>>
{
    /// <summary>
    /// Required with an init accessor, so the provider cannot be built without it; the getter is
    /// protected, limiting reads to subclasses.
    /// </summary>
    [Inject]
    public required AutoInsertActionHelper<DataPlotWebEntityConfig, DataPlotEditRetrieveModel, DataPlotUpdateModel> AutoActionHelper { protected get; init; }

    public override Task<List<UIAction<InsertModelActionContext<DataPlotEditRetrieveModel>>>> GetActions(InsertModelActionContext<DataPlotEditRetrieveModel> context)
    {
        var actions = this.AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class DataPlotInsertActionProvider : BaseDataPlotInsertActionProvider
{
}
