/*
 * Builds the per-row actions for the clinical report parameter list, with "Edit" first followed by
 * any base actions named "Delete". Users without permission to edit report configuration get an
 * empty list, and the base actions are never requested for them. Edit opens the update modal for
 * the row's Id, with a title taken from the parameter's display name or, failing that, from its
 * series name. The data source is refreshed only when the modal reports success.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class ClinicalReportParameterListItemActionProvider : BaseClinicalReportParameterListItemActionProvider
    {
        [Inject]
        public InsertUpdateModalService<ClinicalReportParameterEditRetrieveModel, ClinicalReportParameterUpdateModel> _modalService { protected get; init; }
        /// <summary>
        /// User Context Provider
        /// </summary>
        [Inject]
        internal UserContextModelProvider _userContextProvider { private get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<ListItemModelActionContext<ClinicalReportParameterListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportParameterListModel> context)
        {
            // The permission check comes before base.GetActions, so that call is skipped entirely
            // for users who cannot edit.
            if (!(await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
                return new List<UIAction<ListItemModelActionContext<ClinicalReportParameterListModel>>>();
            // Keeps only the base actions named "Delete" and drops all others. If the base
            // supplies none, the result holds Edit alone.
            var l = (await base.GetActions(context)).Where(o => o.Name == "Delete").ToList();
            // Inserting at index 0 puts Edit ahead of any Delete kept from the base list.
            l.Insert(0, new UIAction<ListItemModelActionContext<ClinicalReportParameterListModel>>()
            {
                Name = "Edit",
                Description = "Edit Parameter",
                IsPrimaryAction = true,
                Icon = SyritecIconConstants.Edit,
                ClickHandler = Edit
            });
            return l;
        }
        /// <summary>
        /// Click handler for 'Edit' action on each line item.
        /// </summary>
        /// <param name="context">Contextual information about the model this action is being called for.</param>
        /// <returns>An awaitable Task.</returns>
        private async Task Edit(ListItemModelActionContext<ClinicalReportParameterListModel> context)
        {
            // The ?? applies only to a null DisplayName. For example, a null DisplayName with a
            // series named "Glucose" gives "Update Parameter for Series Glucose", while an empty
            // DisplayName gives just "Update ".
            string modalTitle = "Update " + (context.Model.DisplayName ?? "Parameter for Series " + context.Model.Series.Name);
            // A false result, for example a cancelled modal, skips the refresh.
            if (await _modalService.LaunchUpdateModal(context.Model.Id, modalTitle))
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
