/*
 * Produces edit-page actions for controllers by handing the request to an injected update helper
 * typed with the controller config and its edit and update models.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseControllerUpdateActionProvider : ActionProvider<UpdateModelActionContext<ControllerEditRetrieveModel>>
    {
    /// <summary>
    /// Required and init-only, with a protected getter.
    /// </summary>
    [Inject]
    public required AutoUpdateActionHelper<ControllerWebEntityConfig, ControllerEditRetrieveModel, ControllerUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, and the helper's list comes back as a completed task.
    /// </summary>
    public override Task<List<UIAction<UpdateModelActionContext<ControllerEditRetrieveModel>>>> GetActions(UpdateModelActionContext<ControllerEditRetrieveModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
