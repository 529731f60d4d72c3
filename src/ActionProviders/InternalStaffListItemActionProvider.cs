/*
 * Narrows the per-row actions for the internal staff list according to the current user's
 * permissions. GetActions takes the base row actions and keeps "Display" for everyone and "Delete"
 * only for users who may delete internal staff. It then inserts a primary "Update" action for
 * users who may edit. The Update handler opens the user update modal for the row's model and
 * refreshes the list when the modal reports a change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class InternalStaffListItemActionProvider : BaseInternalStaffListItemActionProvider
    {
        [Inject] internal UserContextModelProvider _userContextModelProvider { private get; init; }
        [Inject] public UserUpdateModalService _userUpdateModalService { private get; init; }
        
        public override async Task<List<UIAction<ListItemModelActionContext<InternalStaffModel>>>> GetActions(ListItemModelActionContext<InternalStaffModel> context)
        {
            var userModel= await _userContextModelProvider.GetAsync();
            // The filter matches on action names, so any other base action is dropped. Example:
            // base [Display, Edit, Delete] with delete permission gives [Display, Delete]; without
            // it, [Display].
            var actions = (await base.GetActions(context)).Where(o=>o.Name == "Display" || 
                                                                    (userModel.Permissions.CanDeleteInternalStaff && o.Name == "Delete")).ToList();

            if (userModel.Permissions.CanEditInternalStaff)
            {
                // Insert at index 1 places Update right after the first surviving action. It needs
                // at least one action left by the filter, because Insert throws
                // ArgumentOutOfRangeException when the index exceeds the list's Count.
                actions.Insert(1, new UIAction<ListItemModelActionContext<InternalStaffModel>>()
                {
                    Name = "Update",
                    Description = "Update Internal Staff",
                    Icon = SyritecIconConstants.Edit,
                    IsPrimaryAction = true,
                    ClickHandler = Edit
                });
            }

            return actions;
        }

        private async Task Edit(ListItemModelActionContext<InternalStaffModel> context)
        {
            if (await _userUpdateModalService.LaunchUpdateUserModal(context.Model))
            {
               await context.DataSource.Refresh();
            }
        }
    }
}
