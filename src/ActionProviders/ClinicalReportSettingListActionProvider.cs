/*
 * Builds the list-level actions for clinical report settings. GetActions loads the current user's
 * context and, when the user may edit report configuration, returns a single primary "Create"
 * action; otherwise it returns an empty list. The Create handler opens the add modal through the
 * injected insert/update modal service. It reloads the list's data source only when the modal
 * reports success, so a cancelled dialog leaves the list untouched.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{

    public class ClinicalReportSettingListActionProvider : BaseClinicalReportSettingListActionProvider

    {
        [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
        [Inject] public InsertUpdateModalService<ClinicalReportSettingEditRetrieveModel, ClinicalReportSettingUpdateModel> _modalService { protected get; init; }

        public override async Task<List<UIAction<ListActionContext<ClinicalReportSettingListModel>>>> GetActions(
            ListActionContext<ClinicalReportSettingListModel> context)
        {
            // The base class's actions are not requested, so this list holds the only actions this
            // provider offers for the page.
            var actions = new List<UIAction<ListActionContext<ClinicalReportSettingListModel>>>();
            var user = await _userContextProvider.GetAsync();
            if (user.Permissions.CanEditReportConfiguration)
            {

                actions.Add(new UIAction<ListActionContext<ClinicalReportSettingListModel>>()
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

        private async Task Create(ListActionContext<ClinicalReportSettingListModel> context)
        {
            // The modal's boolean result gates the refresh: true means a record was saved, false
            // means the dialog was dismissed.
            if (await _modalService.LaunchAddModal("Add New Report Setting"))
            {
                await context.DataSource.Refresh();
            }
        }
    }

}
