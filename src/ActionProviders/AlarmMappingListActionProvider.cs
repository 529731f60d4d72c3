/*
 * Supplies the list-level actions for the alarm mapping list page. The only action is a primary
 * Create action, and it is offered only when the current user may edit report configuration.
 * Clicking it opens the insert modal. The list's data source is reloaded only when the modal
 * reports a saved record.
 */
using Breezer.DependencyInjection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class AlarmMappingListActionProvider : BaseAlarmMappingListActionProvider
{
    [Inject]
    public AlarmMappingUpdateModalService _modalService { protected get; init; }
    
    [Inject]
    internal UserContextModelProvider _userContextProvider { private get; init; }
    
    public override async Task<
        List<UIAction<ListActionContext<AlarmMappingListModel>>>>
        GetActions(ListActionContext<AlarmMappingListModel> context)
    {
        List<UIAction<ListActionContext<AlarmMappingListModel>>> actions =
            new List<UIAction<ListActionContext<AlarmMappingListModel>>>();

        // The user context is fetched on every call, so a permission change takes effect the next
        // time actions are built. Without the permission, an empty list is returned rather than
        // null.
        if ((await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
        {
            actions.Add(new UIAction<ListActionContext<AlarmMappingListModel>>()
            {
                Name = "Create",
                Description = "Create New Alarm Mapping",
                Icon = SyritecIconConstants.Add,
                IsPrimaryAction = true,
                ClickHandler = Create,
            });
        }

        return actions;
    }

    /// <summary>
    /// If the modal is closed without saving, the list keeps its current data and no refresh
    /// request is made.
    /// </summary>
    private async Task Create(ListActionContext<AlarmMappingListModel> context)
    {
        if (await _modalService.LaunchInsertModal())
        {
            await context.DataSource.Refresh();
        }
    }
}
