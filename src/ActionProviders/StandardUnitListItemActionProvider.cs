/*
 * Provides the per-row Update and Delete actions for standard units. Both actions are offered only
 * when the user context from ISyritecUserContextProvider grants report-configuration editing. Edit
 * opens the shared insert/update modal for the row's Id, titled with the unit's name, and
 * refreshes on success. Delete stays visible but disabled while the unit is in use. When it runs,
 * it confirms with the user, deletes by Id, and refreshes the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class StandardUnitListItemActionProvider : BaseStandardUnitListItemActionProvider
    {
        [Inject] public InsertUpdateModalService<StandardUnitEditModel, StandardUnitEditModel> _modalService { protected get; init; }
        [Inject] public IDeleteModelService<StandardUnitEditModel> DeleteService { protected get; init; }

        /// <summary>
        /// This is the only property here marked required, so an object initializer that creates
        /// this provider must set it.
        /// </summary>
        [Inject] public required IConfirmationPromptService ConfirmationPromptService { protected get; init; }
        [Inject] public ISyritecUserContextProvider _userContextProvider { protected get; init; }
        public override async
            Task<List<UIAction<ListItemModelActionContext<StandardUnitListModel>>>>
            GetActions(ListItemModelActionContext<StandardUnitListModel> context)
        {
            
            // The base class's row actions are not requested; without the permission this list
            // stays empty.
            var actions =new List<UIAction<ListItemModelActionContext<StandardUnitListModel>>>();
            
            if ((await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
            {
                actions.Add(new UIAction<ListItemModelActionContext<StandardUnitListModel>>()
                {
                    Name = "Update",
                    Description = "Update Standard Unit",
                    Icon = SyritecIconConstants.Edit,
                    IsPrimaryAction = true,
                    ClickHandler = Edit
                });
                actions.Add(new UIAction<ListItemModelActionContext<StandardUnitListModel>>()
                {
                    Name = "Delete",
                    Description = "Delete Unit",
                    Icon = SyritecIconConstants.Delete,
                    IsPrimaryAction = false,
                    Disabled = !context.Model.CanDelete,
                    DisabledReason = context.Model.CanDelete ? "" : "Standard unit in use"
                    ,
                    ClickHandler = Delete
                });
            }
            return actions;
        }

        private async Task Edit(ListItemModelActionContext<StandardUnitListModel> context)
        {
            // The modal title is built from the row's Name; for a unit named "mg" the title is
            // "Update mg".
            if (await _modalService.LaunchUpdateModal(context.Model.Id, $"Update {context.Model.Name}"))
            {
                await context.DataSource.Refresh();
 
            }
        }

        private async Task Delete(ListItemModelActionContext<StandardUnitListModel> context)
        {
            // CanDelete is checked again, so an in-use unit is never deleted even if the handler
            // is invoked despite the disabled state.
            if (!context.Model.CanDelete) return;
            // Declining the prompt returns without deleting or refreshing.
            if (await ConfirmationPromptService.Confirm("Delete?", "Are you sure?"))
            {
                // The delete is awaited before Refresh, so the list reloads only after the delete
                // call has finished; the row's Id is passed to a service typed on the edit model.
                await DeleteService.Delete(context.Model.Id);
                await context.DataSource.Refresh();
            }
        }
    }
}
