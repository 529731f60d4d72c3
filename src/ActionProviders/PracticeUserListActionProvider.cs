/*
 * Extends the practice user list's default actions with an Invite action for users holding
 * CanInvitePracticeUsers. The invite flow receives DefaultPracticeId, and the list's data source
 * reloads only when the invite returns true.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeUserListActionProvider : BasePracticeUserListActionProvider
{
    [Inject]
    public UserInviteService _userInviteService { protected get; init; } = default!;
    [Inject]
    internal UserContextModelProvider _userContextModelProvider { private get; init; } = default!;

    /// <summary>
    /// This value is passed unchanged to InvitePracticeUser. If the page never sets it, null is
    /// passed.
    /// </summary>
    public Guid? DefaultPracticeId { get; set; }

    public override async Task<List<UIAction<ListActionContext<PracticeUserModel>>>> GetActions(ListActionContext<PracticeUserModel> context)
    {
        // Starting from the helper's defaults means the Invite action added below lands after
        // them.
        var actions = await base.GetActions(context);

        var userModel = await _userContextModelProvider.GetAsync();

        // Add User Action
        if (userModel.Permissions.CanInvitePracticeUsers)
        {
            // Without the permission, the result is exactly the helper's list.
            actions.Add(new UIAction<ListActionContext<PracticeUserModel>>
            {
                Name = "Invite",
                Description = "Invite Internal User",
                Icon = SyritecIconConstants.Add,

                ClickHandler = InviteUser
            });
        }

        return actions;
    }

    private async Task InviteUser(ListActionContext<PracticeUserModel> context)
    {
        if (await _userInviteService.InvitePracticeUser(DefaultPracticeId))
        {
            await context.DataSource.Refresh();
        }
    }
}
