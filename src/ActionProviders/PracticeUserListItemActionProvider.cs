/*
 * Builds the per-row actions for the practice user list. It filters the helper's defaults against
 * the current user's permissions, then may insert an Update action that opens the user update
 * modal. The edit handler refreshes the list only when the modal returns true.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using System.Linq;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeUserListItemActionProvider : BasePracticeUserListItemActionProvider
{
    [Inject]
    internal UserContextModelProvider _userContextModelProvider { private get; init; } = default!;
    [Inject]
    public UserUpdateModalService _userUpdateModalService { protected get; init; } = default!;

    public override async Task<List<UIAction<ListItemModelActionContext<PracticeUserModel>>>> GetActions(ListItemModelActionContext<PracticeUserModel> context)
    {
        var userModel = await _userContextModelProvider.GetAsync();

        // Filter outcome by name: Display is always kept. Update is kept only with
        // CanEditPracticeUsers or when the row is the current practice user's own record. Delete
        // is kept only with CanDeletePracticeUsers. Every other action is dropped.
        var actions = (await base.GetActions(context)).Where(o =>
        {
            if (o.Name == "Display")
            {
                return true;
            }

            // When the name is not Update, this branch is taken regardless of permissions. The
            // return below then admits only Delete.
            if ((!userModel.Permissions.CanEditPracticeUsers && (!userModel.IsPracticeUser || userModel.PracticeUser!.Id != context.Model.Id))
                || o.Name != "Update")
            {
                return userModel.Permissions.CanDeletePracticeUsers && o.Name == "Delete";
            }

            return true;
        })
            .ToList();

        // The new action goes at index 1, so a filtered list of Display and Delete becomes
        // Display, Update, Delete. Insert needs at least one kept action, since an index beyond
        // Count throws.
        if (userModel.Permissions.CanEditPracticeUsers)
        {
            // Edit User Action
            actions.Insert(1, new UIAction<ListItemModelActionContext<PracticeUserModel>>
            {
                Name = "Update",
                Description = "Update Practice User",
                Icon = SyritecIconConstants.Edit,
                IsPrimaryAction = true,

                ClickHandler = Edit
            });
        }

        return actions;
    }

    private async Task Edit(ListItemModelActionContext<PracticeUserModel> context)
    {
        if (await _userUpdateModalService.LaunchUpdateUserModal(context.Model))
        {
            await context.DataSource.Refresh();
        }
    }
}
