/*
 * Shapes the row actions for clinical report alarm lists. It keeps only the Delete action from the
 * base provider and puts a custom Update action in front of it. Users without permission to edit
 * report configuration get an empty list, and in that case the base provider is never asked.
 * Update opens the shared insert/update modal with the row's Id and AlarmName, and reloads the
 * data source when the modal reports a change.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ClinicalReportAlarmListItemActionProvider : BaseClinicalReportAlarmListItemActionProvider

{
    [Inject]
    public InsertUpdateModalService<ClinicalReportAlarmEditRetrieveModel, ClinicalReportAlarmUpdateModel> _modalService { protected get; init;}

    [Inject]
    internal UserContextModelProvider _userContextProvider { private get; init;}

    public override async Task<List<UIAction<ListItemModelActionContext<ClinicalReportAlarmListModel>>>>
        GetActions(ListItemModelActionContext<ClinicalReportAlarmListModel> context)
    {
        var user = await _userContextProvider.GetAsync();
        if (!user.Permissions.CanEditReportConfiguration)
        {
            return new List<UIAction<ListItemModelActionContext<ClinicalReportAlarmListModel>>>();
        }
        
        // Any base action not named exactly "Delete" is dropped. If the base offers no Delete,
        // only Update remains.
        List<UIAction<ListItemModelActionContext<ClinicalReportAlarmListModel>>> actions =
            (await base.GetActions(context)).Where(o => o.Name == "Delete").ToList();


        // Inserting at index 0 makes Update the first action, ahead of Delete.
        actions.Insert(0, new UIAction<ListItemModelActionContext<ClinicalReportAlarmListModel>>()
        {
            Name = "Update",
            Description = "Update Alarm",
            IsPrimaryAction = true,
            Icon = SyritecIconConstants.Edit,
            ClickHandler = Edit
        });

        return actions;
    }


    private async Task Edit(ListItemModelActionContext<ClinicalReportAlarmListModel> context)
    {
        if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.AlarmName))
        {
            await context.DataSource.Refresh();
        }
    }
}
