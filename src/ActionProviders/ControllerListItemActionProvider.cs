/*
 * Builds the per-row actions for each controller in the controller list. Of the base provider's
 * actions, only "Display" is kept. Update, allocate and delete actions are then appended in that
 * order, each behind its own permission from the user context. Every handler opens a modal for the
 * row's controller and reloads the list's data source only when the modal reports success.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using System.Collections.Generic;
using System.Linq;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ControllerListItemActionProvider : BaseControllerListItemActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<ControllerEditRetrieveModel, ControllerUpdateModel> _controllerModalService { protected get; init; }
    [Inject] public ControllerAllocationModalService _controllerAllocationModalService { protected get; init; }
    [Inject] public ControllerDeleteModalService _deleteModalService { protected get; init; }

    public override async Task<List<UIAction<ListItemModelActionContext<ControllerListModel>>>> GetActions(ListItemModelActionContext<ControllerListModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();
        // Keeps only the base action named "Display"; every other base row action is dropped
        // before the permission-checked ones are appended.
        var actions = (await base.GetActions(context)).Where(o => o.Name == "Display")
            .ToList();

        if (userContext.Permissions.CanEditControllers)
        {
            actions.Add(new UIAction<ListItemModelActionContext<ControllerListModel>>()
            {
                Name = "Update",
                Description = "Update Controller",
                Icon = SyritecIconConstants.Edit,
                IsPrimaryAction = true,
                ClickHandler = Edit
            });
        }

        if (userContext.Permissions.CanAllocateControllers)
        {
            actions.Add(new UIAction<ListItemModelActionContext<ControllerListModel>>()
            {
                Name = "Allocate",
                Description = "Allocate Controller",
                Icon = SyritecIconConstants.Allocate,
                IsPrimaryAction = false,
                ClickHandler = Allocate
            });
        }

        if (userContext.Permissions.CanDeleteControllers)
        {
            actions.Add(new UIAction<ListItemModelActionContext<ControllerListModel>>()
            {
                Name = "Delete",
                Description = "Delete Controller and all Controller Data",
                Icon = SyritecIconConstants.Delete,
                IsPrimaryAction = false,
                ClickHandler = DeleteController
            });
        }

        return actions;
    }

    private async Task Allocate(ListItemModelActionContext<ControllerListModel> context)
    {
        // The allocation modal gets the row's Id and serial number. Unlike on the display page, a
        // successful allocation here only reloads the list, and the user context is not refreshed.
        if (await _controllerAllocationModalService.LaunchAddModal(context.Model.Id, context.Model.SerialNumber))
        {
            await context.DataSource.Refresh();
        }
    }

    private async Task Edit(ListItemModelActionContext<ControllerListModel> context)
    {
        // Opens the update modal for this row's controller Id and reloads the list only if the
        // modal reports a save.
        if (await _controllerModalService.LaunchUpdateModal(context.Model.Id, "Update Controller"))
        {
            await context.DataSource.Refresh();
        }
    }

    private async Task DeleteController(ListItemModelActionContext<ControllerListModel> context)
    {
        // Passes just the row's Id, since the row holds a list model rather than the full
        // controller model. After a confirmed delete, reloading the list removes the row.
        if (await _deleteModalService.LaunchDeleteModal(context.Model.Id))
        {
            await context.DataSource.Refresh();
        }
    }
}
