/*
 * Builds the per-row actions for the patient list from a filtered copy of the base actions plus an
 * optional "Update" action. Base "Display" is always kept, base "Delete" is kept only for users
 * who may delete patients, and every other base action is discarded. Update is appended for users
 * who may edit patients. It opens the update modal with the row's Id and Identifier and refreshes
 * the list when the modal reports success.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class PatientListItemActionProvider : BasePatientListItemActionProvider
    {
        [Inject]
        internal UserContextModelProvider _userContextProvider { private get; init; }
        [Inject]
        public PatientInsertUpdateModalService _modalService { protected get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<ListItemModelActionContext<PatientListModel>>>> GetActions(ListItemModelActionContext<PatientListModel> context)
        {            
            var userContext = await _userContextProvider.GetAsync();
            //  The base details
            var actions = (await base.GetActions(context)).Where(o => o.Name == "Display" || (userContext.Permissions.CanDeletePatients && o.Name == "Delete")).ToList();
            // The action is named "Update" but is wired to the Edit handler. It is appended after
            // the kept base actions.
            if (userContext.Permissions.CanEditPatients)
            {
                actions.Add(new UIAction<ListItemModelActionContext<PatientListModel>>()
                {
                    Name = "Update",
                    Description = "Update Patient",
                    Icon = SyritecIconConstants.Edit,
                    IsPrimaryAction = true,
                    ClickHandler = Edit
                });
            }
            return actions;
        }
        /// <summary>
        /// Click handler for 'Edit' action on each line item.
        /// </summary>
        /// <param name="context">Contextual information about the model this action is being called for.</param>
        /// <returns>An awaitable Task.</returns>
        private async Task Edit(ListItemModelActionContext<PatientListModel> context)
        {
            // The refresh runs only on a true result from the modal.
            if(await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.Identifier))
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
