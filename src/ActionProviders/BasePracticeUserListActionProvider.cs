/*
 * Supplies the list-level actions for the practice user list page from an injected list helper.
 * PracticeUserListActionProvider derives from it and appends an invite action to this list.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePracticeUserListActionProvider : ActionProvider<ListActionContext<PracticeUserModel>>
{
    [Inject]
    public required AutoListActionHelper<PracticeUserWebEntityConfig, PracticeUserModel, AutoPracticeUserListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, and the helper's list comes back through Task.FromResult.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<PracticeUserModel>>>> GetActions(ListActionContext<PracticeUserModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
