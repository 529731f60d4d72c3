/*
 * Adjusts the actions on the patient update page by removing every base action named "Delete" when
 * the user lacks permission to delete patients. It adds no actions of its own.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class PatientUpdateActionProvider : BasePatientUpdateActionProvider
    {
        /// <summary>
        /// User Context Provider
        /// </summary>
        [Inject]
        internal UserContextModelProvider _userContextModelProvider { private get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<UpdateModelActionContext<PatientEditRetrieveModel>>>> GetActions(UpdateModelActionContext<PatientEditRetrieveModel> context)
        {
            var userContext = await _userContextModelProvider.GetAsync();
            // With delete permission, the list from the base provider is returned unchanged, as
            // the same instance.
            var actions = await base.GetActions(context);
            // Remove delete if they cannot delete patients
            if (!userContext.Permissions.CanDeletePatients)
            {
                // Where with ToList builds a new list rather than modifying the base provider's
                // list.
                actions = actions.Where(o => o.Name != "Delete").ToList();
            }
            return actions;
        }
    }
}
