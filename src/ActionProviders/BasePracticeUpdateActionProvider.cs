/*
 * Supplies the actions for the practice edit page from an injected update helper typed with the
 * practice config, the edit-retrieve model and PracticeUpdateModel. Unlike the other helpers, it
 * takes no page type. Concrete providers derive from it.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeUpdateActionProvider : ActionProvider<UpdateModelActionContext<PracticeEditRetrieveModel>>
{
    [Inject]
    public required AutoUpdateActionHelper<PracticeWebEntityConfig, PracticeEditRetrieveModel, PracticeUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, and the helper's list is returned as an already completed task.
    /// </summary>
    public override Task<List<UIAction<UpdateModelActionContext<PracticeEditRetrieveModel>>>> GetActions(UpdateModelActionContext<PracticeEditRetrieveModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
