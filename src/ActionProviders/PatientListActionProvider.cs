/*
 * Supplies the toolbar actions for the patient list. Any base action named "Create New" is
 * removed, and a replacement with the same name is added only when the user may add patients. The
 * replacement opens the patient add modal, which is called with no arguments, and refreshes the
 * list's data source only when the modal reports success.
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
    public class PatientListActionProvider : BasePatientListActionProvider
    {
        [Inject]
        internal UserContextModelProvider _userContextProvider { private get; init; }
        [Inject]
        public PatientInsertUpdateModalService _modalService { protected get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<ListActionContext<PatientListModel>>>> GetActions(ListActionContext<PatientListModel> context)
        {
            var userContext = await _userContextProvider.GetAsync();         
            // The base "Create New" is removed unconditionally. Users without permission therefore
            // see none, and permitted users see exactly one, bound to the modal.
            var actions = (await base.GetActions(context)).Where(o=>o.Name != "Create New").ToList();
            // This action is governed by CanAddPatients, whereas the edit actions in the other
            // patient providers use CanEditPatients.
            if(userContext.Permissions.CanAddPatients)
            {
                actions.Add(new UIAction<ListActionContext<PatientListModel>>()
                {
                    Name = "Create New",
                    Description = "Create New Patient",
                    Icon = SyritecIconConstants.Add,
                    IsPrimaryAction = true,
                    ClickHandler = CreateNew
                });
            }
            return actions;
        }
        /// <summary>
        /// Click handler for 'CreateNew' action
        /// </summary>
        /// <param name="context">The parameter that contains the data source.</param>
        /// <returns>An awaitable Task.</returns>
        private async Task CreateNew(ListActionContext<PatientListModel> context)
        {
            // Cancelling the modal yields false and leaves the list untouched.
            if(await _modalService.LaunchAddModal())
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
