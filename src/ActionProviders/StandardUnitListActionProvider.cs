/*
 * Builds the list-level actions for standard units. A primary "Create" action is offered only when
 * the user context from ISyritecUserContextProvider grants report-configuration editing. This
 * provider uses that interface rather than the UserContextModelProvider used by the other
 * providers. CreateNew opens the add modal and reloads the list's data source when the modal
 * reports that a unit was saved.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class StandardUnitListActionProvider : BaseStandardUnitListActionProvider
    {
        [Inject] public InsertUpdateModalService<StandardUnitEditModel, StandardUnitEditModel> _modalService { protected get; init; }
        [Inject] public ISyritecUserContextProvider _userContextProvider { protected get; init; }
        public override async
            Task<List<UIAction<ListActionContext<StandardUnitListModel>>>>
            GetActions(ListActionContext<StandardUnitListModel> context)
        {
            // The base class's actions are not requested, so users without the permission get an
            // empty list from this provider.
            var actions = new List<UIAction<ListActionContext<StandardUnitListModel>>>();
            // The user context is fetched on every GetActions call rather than cached in this
            // provider.
            if ((await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
            {
                actions.Add(new UIAction<ListActionContext<StandardUnitListModel>>()
                {
                    Name = "Create",
                    Description = "Create New Standard Unit",
                    Icon = SyritecIconConstants.Add,
                    IsPrimaryAction = true,
                    ClickHandler = CreateNew
                });
            }

            return actions;
        }

        private async Task CreateNew(ListActionContext<StandardUnitListModel> context)
        {
            // A false result, such as a dismissed dialog, leaves the list unrefreshed.
            if (await _modalService.LaunchAddModal("Create New Standard Unit"))
            {
               await context.DataSource.Refresh();
 
            }
        }
    }
}
