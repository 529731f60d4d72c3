/*
 * Builds the per-row Edit and Delete actions for the data series list entirely here, without using
 * the base provider's actions. Both actions exist only when the user may edit report
 * configuration, and Delete is shown disabled, with a reason, for rows whose model reports they
 * cannot be deleted. Edit opens the update modal and refreshes the list on success. Delete follows
 * a fixed order: it re-checks CanDelete, asks for confirmation, deletes by Id and then refreshes.
 * The delete and confirmation services are used only by the Delete handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class DataSeriesListItemActionProvider : BaseDataSeriesListItemActionProvider
    {
        [Inject]
        internal UserContextModelProvider _userContextModelProvider { private get; init; }
        [Inject]
        public InsertUpdateModalService<DataSeriesEditRetrieveModel, DataSeriesUpdateModel> _modalService { protected get; init; }
        /// <summary>
        /// Removes a series by its Id; it is called only from Delete after confirmation.
        /// </summary>
        [Inject]
        public IDeleteModelService<DataSeriesUpdateModel> DeleteService { protected get; init; }
        /// <summary>
        /// Asks the user a yes/no question before a deletion goes ahead.
        /// </summary>
        [Inject]
        public IConfirmationPromptService ConfirmationPromptService { protected get; init; }
        public override async Task<List<UIAction<ListItemModelActionContext<DataSeriesListModel>>>> GetActions(ListItemModelActionContext<DataSeriesListModel> context)
        {
            // The user context is read once and governs both actions.
            var userContext = await _userContextModelProvider.GetAsync();
            List<UIAction<ListItemModelActionContext<DataSeriesListModel>>> actions = new List<UIAction<ListItemModelActionContext<DataSeriesListModel>>>();

            // Without this permission the method returns an empty list, so no row shows Edit or
            // Delete.
            if(userContext.Permissions.CanEditReportConfiguration)
            {
                actions.Add(new UIAction<ListItemModelActionContext<DataSeriesListModel>>
                {
                    Name = "Edit",
                    Description = "Edit Data Series",
                    Icon = SyritecIconConstants.Edit,
                    IsPrimaryAction = true,
                    ClickHandler = Edit
                });
                // Disabled and DisabledReason come from the same flag. CanDelete true gives an
                // enabled action with an empty reason, and false gives a disabled action
                // explaining "Series in use".
                actions.Add(new UIAction<ListItemModelActionContext<DataSeriesListModel>>()
                {
                    Name = "Delete",
                    Description = "Delete Series",
                    Icon = SyritecIconConstants.Delete,
                    IsPrimaryAction = false,
                    ClickHandler = Delete,
                    Disabled = !context.Model.CanDelete,
                    DisabledReason = context.Model.CanDelete ? "" : "Series in use"
                });
            }
            return actions;
        }
        private async Task Edit(ListItemModelActionContext<DataSeriesListModel> context)
        {
            // The modal title is "Update " followed by the series name. For example, a series
            // named "Weight" gives "Update Weight".
            if (await _modalService.LaunchUpdateModal(context.Model.Id, "Update " + context.Model.Name))
            {
                await context.DataSource.Refresh();
            }
        }
        private async Task Delete(ListItemModelActionContext<DataSeriesListModel> context)
        {
            // CanDelete is checked again inside the handler, so a call that bypasses the disabled
            // state still deletes nothing.
            if (!context.Model.CanDelete)
                return;
            // Deletion and the refresh run only when the prompt returns true.
            if (await ConfirmationPromptService.Confirm("Delete?", "Are you sure?", "Yes", "No"))
            {
                // Awaiting the delete before refreshing means the reload starts only after the
                // delete call has finished.
                await DeleteService.Delete(context.Model.Id);
                await context.DataSource.Refresh();
            }
        }
    }
}
