/*
 * Builds the per-row actions for alarm mapping list items and carries them out. Users who can edit
 * report configuration get a primary Update action and a secondary Delete action, and everyone
 * else gets none. Update opens the update modal keyed by the row's Id and GenericName. Delete asks
 * for confirmation and then deletes by Id. Both reload the list's data source afterwards so the
 * row shows the change.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ListPage;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;
using Breezer.Web.UI.Services.DataSource;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class AlarmMappingListItemActionProvider : BaseAlarmMappingListItemActionProvider
{
    [Inject]
    internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject]
    public AlarmMappingUpdateModalService _modalService { protected get; init; }

    [Inject]
    public IDeleteModelService<AlarmMappingUpdateModel> DeleteService { protected get; init; }

    [Inject]
    public IConfirmationPromptService ConfirmationPromptService { protected get; init; }

    public override async Task<List<UIAction<ListItemModelActionContext<AlarmMappingListModel>>>> GetActions(
        ListItemModelActionContext<AlarmMappingListModel> context)
    {
        // The user is loaded before anything else because both actions depend on the same
        // permission flag.
        var user = await _userContextProvider.GetAsync();
        List<UIAction<ListItemModelActionContext<AlarmMappingListModel>>> actions =
            new List<UIAction<ListItemModelActionContext<AlarmMappingListModel>>>();

        if (user.Permissions.CanEditReportConfiguration)
        {
            actions.Add(new UIAction<ListItemModelActionContext<AlarmMappingListModel>>()
            {
                Name = "Update",
                Description = "Update Alarm",
                IsPrimaryAction = true,
                Icon = SyritecIconConstants.Edit,
                ClickHandler = Edit
            });

            // Delete stays listed but is disabled when the row cannot be deleted, and the reason
            // "Alarm Mapping in use" is shown. The reason is an empty string while the action is
            // enabled.
            actions.Add(new UIAction<ListItemModelActionContext<AlarmMappingListModel>>()
            {
                Name = "Delete",
                Description = "Delete Alarm Mapping",
                Icon = SyritecIconConstants.Delete,
                IsPrimaryAction = false,
                ClickHandler = Delete,
                Disabled = !context.Model.CanDelete,
                DisabledReason = context.Model.CanDelete ? "" : "Alarm Mapping in use",
            });
        }

        return actions;
    }

    private async Task Edit(ListItemModelActionContext<AlarmMappingListModel> context)
    {
        if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.GenericName))
        {
            await context.DataSource.Refresh();
        }
    }

    private async Task Delete(ListItemModelActionContext<AlarmMappingListModel> context)
    {
        // Repeats the CanDelete check so that a disabled Delete that is still invoked does
        // nothing.
        if (!context.Model.CanDelete)
        {
            return;
        }

        // The refresh runs only after the user confirms and the delete call completes. If Delete
        // throws, the refresh is skipped and the row stays on screen.
        if (await ConfirmationPromptService.Confirm("Delete?", "Are you sure?"))
        {
            await DeleteService.Delete(context.Model.Id);
            await context.DataSource.Refresh();
        }
    }
}
