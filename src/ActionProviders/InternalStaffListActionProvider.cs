/*
 * Extends the internal staff list's base actions with an "Invite" action for users who hold the
 * invite-internal-staff permission. InviteUser runs the invite flow through the injected invite
 * service. It reloads the list only when the service reports success, so the invited user can
 * appear in the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class InternalStaffListActionProvider : BaseInternalStaffListActionProvider
    {
        [Inject] public UserInviteService _userInviteService { protected get; init; }
        [Inject] internal UserContextModelProvider _userContextModelProvider { private get; init; }
        
        public override async Task<List<UIAction<ListActionContext<InternalStaffModel>>>> GetActions(ListActionContext<InternalStaffModel> context)
        {
            // The base actions are kept, and Invite is appended after them. Unlike the Create
            // actions in the other list providers, it is not marked primary.
            var actions = (await base.GetActions(context));
            var user = await _userContextModelProvider.GetAsync();
            if (user.Permissions.CanInviteInternalStaff)
            {

                actions.Add(new UIAction<ListActionContext<InternalStaffModel>>()
                {
                    Name = "Invite",
                    Description = "Invite Internal User",
                    Icon = SyritecIconConstants.Add,
                    ClickHandler = InviteUser
                });
            }

            return actions;
        }

        private async Task InviteUser(ListActionContext<InternalStaffModel> context)
        {
            // A false result, such as a cancelled invite, skips the refresh.
            if (await _userInviteService.InviteInternalUser())
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
