/*
 * Supplies the per-row actions for the practice list. The list-item helper works on
 * PracticeListModel rows but is also typed with PracticeUpdateModel and the list page. Concrete
 * providers derive from this abstract class.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeListItemActionProvider : ActionProvider<ListItemModelActionContext<PracticeListModel>>
{
    [Inject]
    public required AutoListItemActionHelper<PracticeWebEntityConfig, PracticeListModel, PracticeUpdateModel, AutoPracticeListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// Synchronous underneath: the context is ignored and the helper's list is returned through
    /// Task.FromResult.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<PracticeListModel>>>> GetActions(ListItemModelActionContext<PracticeListModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
