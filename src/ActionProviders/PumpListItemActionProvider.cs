/*
 * Supplies the per-row actions on the pump list via an injected list-item helper that is given the
 * list model, the update model and the list page type.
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

/// <summary>
/// Abstract base holding all the logic; the empty subclass below is the type that can actually be
/// created.
/// </summary>
public abstract class BasePumpListItemActionProvider : ActionProvider<ListItemModelActionContext<PumpListModel>>
{
    [Inject]
    public required AutoListItemActionHelper<PumpWebEntityConfig, PumpListModel, PumpUpdateModel, AutoPumpListPage> AutoActionHelper { protected get; init; }

    public override Task<List<UIAction<ListItemModelActionContext<PumpListModel>>>> GetActions(ListItemModelActionContext<PumpListModel> context)
    {
        var actions = AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class PumpListItemActionProvider : BasePumpListItemActionProvider
{
}
