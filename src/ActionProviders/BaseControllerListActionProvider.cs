/*
 * Produces list-page actions for controllers by delegating to an injected list helper typed with
 * the controller config, list model and list page.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseControllerListActionProvider : ActionProvider<ListActionContext<ControllerListModel>>
    {
    /// <summary>
    /// Required and set once at construction.
    /// </summary>
    [Inject]
    public required AutoListActionHelper<ControllerWebEntityConfig, ControllerListModel, AutoControllerListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is not read, and Task.FromResult wraps the helper's list.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<ControllerListModel>>>> GetActions(ListActionContext<ControllerListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
