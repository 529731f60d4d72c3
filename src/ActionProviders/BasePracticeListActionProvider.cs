/*
 * Supplies the list-level actions for the practice list page through an injected list helper typed
 * with the practice config, PracticeListModel and list page. Concrete providers derive from this
 * abstract class.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeListActionProvider : ActionProvider<ListActionContext<PracticeListModel>>
{
    [Inject]
    public required AutoListActionHelper<PracticeWebEntityConfig, PracticeListModel, AutoPracticeListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, and the helper's list is wrapped in a completed task.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<PracticeListModel>>>> GetActions(ListActionContext<PracticeListModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
