/*
 * Offers one edit action on a practice user's display page, shown to users holding
 * CanEditPracticeUsers or to a practice user viewing their own record. Clicking it opens the user
 * update modal and reloads the page's data only when the modal returns true.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeUserDisplayActionProvider : BasePracticeUserDisplayActionProvider
{
    [Inject]
    public UserUpdateModalService _userUpdateModalService { protected get; init; } = default!;
    [Inject]
    internal UserContextModelProvider _userContextModelProvider { private get; init; } = default!;

    public override async Task<List<UIAction<DisplayModelActionContext<PracticeUserModel>>>> GetActions(DisplayModelActionContext<PracticeUserModel> context)
    {
        // This starts empty instead of calling base.GetActions, so the display helper's defaults
        // never appear here. A viewer without permission who looks at another user sees no
        // actions.
        var actions = new List<UIAction<DisplayModelActionContext<PracticeUserModel>>>();

        var userModel = await _userContextModelProvider.GetAsync();

        // Edit User Action
        if (userModel.Permissions.CanEditPracticeUsers || (userModel.IsPracticeUser && userModel.PracticeUser!.Id == context.Model.Id))
        {
            // The PracticeUser! access assumes PracticeUser is set whenever IsPracticeUser is
            // true.
            actions.Add(new UIAction<DisplayModelActionContext<PracticeUserModel>>
            {
                Name = "Edit User Details",
                Description = "Edit User Details",
                Icon = SyritecIconConstants.Edit,
                IsPrimaryAction = true,

                ClickHandler = Edit
            });
        }

        return actions;
    }

    private async Task Edit(DisplayModelActionContext<PracticeUserModel> context)
    {
        // A false result from the modal, such as a cancel, leaves the displayed data untouched.
        if (await _userUpdateModalService.LaunchUpdateUserModal(context.Model))
        {
            await context.DataSource.Refresh();
        }
    }
}
