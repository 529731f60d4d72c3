/*
 * Gives the data plot edit screen its actions, taking them entirely from an injected update helper
 * typed with the plot config, edit-retrieve model and update model.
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

public abstract class BaseDataPlotUpdateActionProvider : ActionProvider<UpdateModelActionContext<DataPlotEditRetrieveModel>>
{
    [Inject]
    public required AutoUpdateActionHelper<DataPlotWebEntityConfig, DataPlotEditRetrieveModel, DataPlotUpdateModel> AutoActionHelper { protected get; init; }

    public override Task<List<UIAction<UpdateModelActionContext<DataPlotEditRetrieveModel>>>> GetActions(UpdateModelActionContext<DataPlotEditRetrieveModel> context)
    {
        var actions = this.AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

/// <summary>
/// Empty subclass: it inherits the injected helper and the action logic unchanged, and being
/// non-abstract it can be instantiated.
/// </summary>
public class DataPlotUpdateActionProvider : BaseDataPlotUpdateActionProvider
{
}
