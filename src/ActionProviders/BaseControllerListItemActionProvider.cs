/*
 * Produces per-row actions for the controller list through an injected list-item helper typed with
 * the config, list model, update model and list page.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseControllerListItemActionProvider : ActionProvider<ListItemModelActionContext<ControllerListModel>>
    {
    /// <summary>
    /// Required and init-only, and subclasses reach it through the protected getter.
    /// </summary>
    [Inject]
    public required AutoListItemActionHelper<ControllerWebEntityConfig, ControllerListModel, ControllerUpdateModel, AutoControllerListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The row context is unused, and the helper's list is returned as a completed task.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<ControllerListModel>>>> GetActions(ListItemModelActionContext<ControllerListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
