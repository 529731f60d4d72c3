/*
 * Supplies the toolbar actions for the clinical report alarm list. There is a single "Create"
 * action, offered only when the current user may edit report configuration; it opens an add modal
 * and reloads the list after a confirmed save.
 */
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using System.Collections.Generic;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ClinicalReportAlarmListActionProvider : BaseClinicalReportAlarmListActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<ClinicalReportAlarmEditRetrieveModel, ClinicalReportAlarmUpdateModel> _modalService { protected get; init; }

    public override async Task<List<UIAction<ListActionContext<ClinicalReportAlarmListModel>>>> GetActions(ListActionContext<ClinicalReportAlarmListModel> context)
    {
        // Starts from an empty list instead of calling the base provider, so users without the
        // edit permission get no actions at all.
        var actions = new List<UIAction<ListActionContext<ClinicalReportAlarmListModel>>>();

        var userContext = await _userContextProvider.GetAsync();

        if (userContext.Permissions.CanEditReportConfiguration)
        {
            actions.Add(new UIAction<ListActionContext<ClinicalReportAlarmListModel>>()
            {
                Name = "Create",
                Description = "Create New Alarm Mapping",
                Icon = SyritecIconConstants.Add,
                IsPrimaryAction = true,
                ClickHandler = Create
            });
        }

        return actions;
    }

    private async Task Create(ListActionContext<ClinicalReportAlarmListModel> context)
    {
        // The modal's boolean result gates the refresh: when it returns false, the list is not
        // reloaded.
        if (await _modalService.LaunchAddModal("Create New Report Alarm"))
        {
            await context.DataSource.Refresh();
        }
    }
}
