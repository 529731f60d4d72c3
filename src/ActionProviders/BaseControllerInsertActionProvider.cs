/*
 * Produces insert-page actions for controllers through an injected insert helper; the concrete
 * ControllerInsertActionProvider adds nothing, so this is all its behaviour.
 */
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseControllerInsertActionProvider : ActionProvider<InsertModelActionContext<ControllerEditRetrieveModel>>
    {
    /// <summary>
    /// Required and init-only, and typed with the controller config, edit-retrieve model and update
    /// model.
    /// </summary>
    [Inject]
    public required AutoInsertActionHelper<ControllerWebEntityConfig, ControllerEditRetrieveModel, ControllerUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, so results come wholly from the helper.
    /// </summary>
    public override Task<List<UIAction<InsertModelActionContext<ControllerEditRetrieveModel>>>> GetActions(InsertModelActionContext<ControllerEditRetrieveModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
