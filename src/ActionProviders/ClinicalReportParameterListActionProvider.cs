/*
 * Supplies the toolbar actions for the clinical report parameter list, which amount to at most one
 * "Create" action. The action is offered only when the current user's permissions allow editing
 * report configuration. Clicking it opens the injected add modal, and the list's data source is
 * refreshed only if the modal reports success, so the new parameter appears. Both dependencies
 * arrive through init-only injected properties, and GetActions reads the user context provider
 * every time it runs.
 */
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.DependencyInjection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class ClinicalReportParameterListActionProvider : BaseClinicalReportParameterListActionProvider
    {
        /// <summary>
        /// Creation Modal Service
        /// </summary>
        [Inject]
        public InsertUpdateModalService<ClinicalReportParameterEditRetrieveModel, ClinicalReportParameterUpdateModel> _modalService { protected get; init; }
        /// <summary>
        /// User Context Provider
        /// </summary>
        [Inject]
        internal UserContextModelProvider _userContextProvider { private get; init; }
        /// <inheritdoc/>
        public override async Task<List<UIAction<ListActionContext<ClinicalReportParameterListModel>>>> GetActions(ListActionContext<ClinicalReportParameterListModel> context)
        {
            // The list starts empty, so a user without edit permission gets an empty list rather
            // than null.
            var actions = new List<UIAction<ListActionContext<ClinicalReportParameterListModel>>>();

            // The user context is fetched on each call, so the offered actions follow the
            // permissions current at that moment.
            if((await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
            {
                // ClickHandler binds to the private Create method below, and IsPrimaryAction flags
                // this as the list's main action.
                actions.Add(new UIAction<ListActionContext<ClinicalReportParameterListModel>>
                {
                    Name = "Create",
                    Description = "Create New Report Parameter",
                    Icon = SyritecIconConstants.Add,
                    IsPrimaryAction = true,
                    ClickHandler = Create
                });
            }
            return actions;
        }
        /// <summary>
        /// Click handler for Creation Action
        /// </summary>
        /// <param name="context">The parameter that contains the data source.</param>
        /// <returns>An awaitable Task.</returns>
        private async Task Create(ListActionContext<ClinicalReportParameterListModel> context)
        {
            // LaunchAddModal yields a bool, and only true leads to a refresh, so dismissing the
            // modal leaves the list as it was without a reload.
            if(await _modalService.LaunchAddModal("Add New Report Parameter"))
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
