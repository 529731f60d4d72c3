/*
 * Supplies the PracticeDisplayModel display page's actions by delegating to an injected display
 * helper typed with the practice config, display model and page. The class is abstract, so
 * concrete providers derive from it.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeDisplayActionProvider : ActionProvider<DisplayModelActionContext<PracticeDisplayModel>>
{
    [Inject]
    public required AutoDisplayActionHelper<PracticeWebEntityConfig, PracticeDisplayModel, AutoPracticeDisplayPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, and the helper's list comes back as an already completed task.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<PracticeDisplayModel>>>> GetActions(DisplayModelActionContext<PracticeDisplayModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
