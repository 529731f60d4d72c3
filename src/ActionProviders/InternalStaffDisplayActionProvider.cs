/*
 * Supplies the actions for the display page of a single internal staff member. GetActions loads
 * the current user's context and offers a primary "Edit User Details" action in one case only: the
 * user is internal and is either an admin or viewing their own record. Every other user gets an
 * empty list. Edit passes the displayed model to the user update modal and refreshes the page's
 * data source when the modal returns true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services.DataSource;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class InternalStaffDisplayActionProvider :BaseInternalStaffDisplayActionProvider
    {
        [Inject] internal UserContextModelProvider _userContextModelProvider { private get; init; }
        [Inject] public UserUpdateModalService _userUpdateModalService { private get; init; }
        
        public override async Task<List<UIAction<DisplayModelActionContext<InternalStaffModel>>>> GetActions(DisplayModelActionContext<InternalStaffModel> context)
        {
            var userModel= await _userContextModelProvider.GetAsync();
            var actions = new List<UIAction<DisplayModelActionContext<InternalStaffModel>>>();

            // The internal-user check runs first, so SyritecUser is only read for internal users.
            // For example, an internal non-admin with Id 7 sees the action on record 7 but not on
            // record 8.
            if (userModel.IsSyritecUser)
            {
                if (userModel.IsAdmin || userModel.SyritecUser.Id == context.Model.Id)
                {
                    actions.Add(new UIAction<DisplayModelActionContext<InternalStaffModel>>()
                    {
                        Name = "Edit User Details",
                        Description = "Edit User Details",
                        Icon = SyritecIconConstants.Edit,
                        IsPrimaryAction = true,
                        ClickHandler = Edit,
                    });

                }
            }

            return actions;
        }

        private async Task Edit(DisplayModelActionContext<InternalStaffModel> context)
        {
            if (await _userUpdateModalService.LaunchUpdateUserModal(context.Model))
            {
                // The data source is cast to the concrete DataSource type before Refresh is
                // called; a cast like this throws InvalidCastException if the context holds some
                // other implementation.
                await ((DataSource)context.DataSource).Refresh();
            }
        }
    }
}
