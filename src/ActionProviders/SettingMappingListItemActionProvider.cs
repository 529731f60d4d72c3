/*
 * Provides the per-row Update and Delete actions for setting mappings. Both actions are offered
 * only when the current user may edit report configuration. Update opens the setting mapping
 * update modal with the row's Id and SettingName and refreshes the list on success. Delete is
 * always listed for permitted users but is disabled, with a reason, while the row's CanDelete is
 * false. When it runs, it asks for confirmation, deletes by Id, then refreshes the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class SettingMappingListItemActionProvider : BaseSettingMappingListItemActionProvider
    {

        [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
        [Inject] public SettingMappingUpdateModalService _modalService { protected get; init; }

        [Inject] public IConfirmationPromptService ConfirmationPromptService { protected get; init; }

        [Inject] public IDeleteModelService<SettingMappingUpdateModel> DeleteService { protected get; init; }
        public override async Task<List<UIAction<ListItemModelActionContext<SettingMappingListModel>>>> GetActions(ListItemModelActionContext<SettingMappingListModel> context)
        {
            
            var user = await _userContextProvider.GetAsync();
            // The base class's row actions are not requested; without the permission this list
            // stays empty.
            var actions = new List<UIAction<ListItemModelActionContext<SettingMappingListModel>>>();
            if (user.Permissions.CanEditReportConfiguration)
            {

                actions.Add(new UIAction<ListItemModelActionContext<SettingMappingListModel>>()
                {
                    Name = "Update",
                    Description = $"Update {context.Model.SettingName}",
                    IsPrimaryAction = true,
                    Icon = SyritecIconConstants.Edit,
                    ClickHandler = Edit
                });
                
                actions.Add(new UIAction<ListItemModelActionContext<SettingMappingListModel>>()
                {
                    Name = "Delete",
                    Description = "Delete Setting Mapping",
                    Icon = SyritecIconConstants.Delete,
                    IsPrimaryAction = false,
                    ClickHandler = Delete,
                    Disabled =  !context.Model.CanDelete,
                    DisabledReason = context.Model.CanDelete ? "" : "Setting Mapping in use"
                });
            }

            return actions;
        }

        private async Task Edit(ListItemModelActionContext<SettingMappingListModel> context)
        {
            if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.SettingName))
            {
                await context.DataSource.Refresh();
            }
        }
        
        private async Task Delete(ListItemModelActionContext<SettingMappingListModel> context)
        {
            // CanDelete is checked again here, so the handler does nothing for an in-use mapping
            // even if it is invoked while the button is disabled.
            if (!context.Model.CanDelete) return;
            // Declining the prompt returns without deleting or refreshing.
            if (await ConfirmationPromptService.Confirm("Delete?", "Are you sure?"))
            {
                // The delete is awaited before Refresh, so the reload runs only after the removal
                // call has finished. The delete service is typed on the update model but receives
                // the list row's Id.
                await DeleteService.Delete(context.Model.Id);
                await context.DataSource.Refresh();
            }
        }
    }
}
