/*
 * Supplies the per-row actions of the data plot list through an injected list-item helper, which
 * is given the plot model, the plot update model and the list page type.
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
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseDataPlotListItemActionProvider : ActionProvider<ListItemModelActionContext<DataPlotModel>>
{
    [Inject]
    public required AutoListItemActionHelper<DataPlotWebEntityConfig, DataPlotModel, DataPlotUpdateModel, AutoDataPlotListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// Each call returns whatever the helper builds, synchronously, without reading the context.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<DataPlotModel>>>> GetActions(ListItemModelActionContext<DataPlotModel> context)
    {
        var actions = AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class DataPlotListItemActionProvider : BaseDataPlotListItemActionProvider
{
}
