/*
 * Produces display-page actions for a controller by delegating to an injected display helper typed
 * with the controller config, model and auto display page.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseControllerDisplayActionProvider : ActionProvider<DisplayModelActionContext<ControllerModel>>
    {
    /// <summary>
    /// Required and init-only, with a protected getter.
    /// </summary>
    [Inject]
    public required AutoDisplayActionHelper<ControllerWebEntityConfig, ControllerModel, AutoControllerDisplayPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context goes unread, and the helper's result is wrapped in a finished task.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<ControllerModel>>>> GetActions(DisplayModelActionContext<ControllerModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
