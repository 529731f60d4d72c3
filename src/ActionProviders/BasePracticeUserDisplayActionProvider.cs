/*
 * Supplies the PracticeUserModel display page's actions from an injected display helper typed with
 * the practice-user config, model and page. PracticeUserDisplayActionProvider derives from it and
 * replaces this list entirely.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeUserDisplayActionProvider : ActionProvider<DisplayModelActionContext<PracticeUserModel>>
{
    [Inject]
    public required AutoDisplayActionHelper<PracticeUserWebEntityConfig, PracticeUserModel, AutoPracticeUserDisplayPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, and the helper's list is wrapped in a completed task.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<PracticeUserModel>>>> GetActions(DisplayModelActionContext<PracticeUserModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
