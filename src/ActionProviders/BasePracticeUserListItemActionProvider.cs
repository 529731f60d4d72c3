/*
 * Supplies the per-row actions for the practice user list from an injected list-item helper typed
 * with PracticeUserUpdateModel. PracticeUserListItemActionProvider derives from it and filters
 * this list by permission.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeUserListItemActionProvider : ActionProvider<ListItemModelActionContext<PracticeUserModel>>
{
    [Inject]
    public required AutoListItemActionHelper<PracticeUserWebEntityConfig, PracticeUserModel, PracticeUserUpdateModel, AutoPracticeUserListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, and the helper's list is returned as an already completed task.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<PracticeUserModel>>>> GetActions(ListItemModelActionContext<PracticeUserModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
