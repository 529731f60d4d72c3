/*
 * Adjusts the actions on a patient display page. Base actions named "Edit" or "List" are removed
 * for everyone, and this provider's own Edit action is appended only for users allowed to edit
 * patients. That Edit opens the patient update modal for the shown patient, passing its Id and
 * Identifier, and refreshes the data source when the modal reports success.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;
using Breezer.Web.UI.Services.DataSource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class PatientDisplayActionProvider : BasePatientDisplayActionProvider
    {
        [Inject]
        internal UserContextModelProvider _userContextProvider { private get; init; }
        [Inject]
        public PatientInsertUpdateModalService _modalService { protected get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<DisplayModelActionContext<PatientDisplayModel>>>> GetActions(DisplayModelActionContext<PatientDisplayModel> context)
        {
            // The context is awaited before the base actions are fetched, and both are used below.
            var userContext = await _userContextProvider.GetAsync();  
            // Dropping the base "Edit" leaves this provider's modal-based Edit as the only one,
            // with no duplicate. "List" is dropped whatever the user's permissions.
            var actions = (await base.GetActions(context)).Where(o=>o.Name != "Edit" && o.Name != "List").ToList();
            // When allowed, Edit is appended after the remaining base actions.
            if(userContext.Permissions.CanEditPatients)
            {
                actions.Add(new UIAction<DisplayModelActionContext<PatientDisplayModel>>()
                {
                    Name = "Edit",
                    Description = "Edit Patient",
                    Icon = SyritecIconConstants.Edit,
                    IsPrimaryAction = true,
                    ClickHandler = Edit
                });
            }
            return actions;
        }
        private async Task Edit(DisplayModelActionContext<PatientDisplayModel> context)
        {
            // The refresh runs only when the modal returns true.
            if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.Identifier))
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
