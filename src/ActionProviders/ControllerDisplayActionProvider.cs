/*
 * Builds the action menu for a single controller's display page from the base provider's actions
 * plus edit, raw data download, allocation and delete actions, each gated by its own permission.
 * Permissions are read from the user context on every GetActions call. Each handler opens a modal
 * service and acts only when the modal reports success: edit reloads the page's data source,
 * allocation reloads the user context and then calls the host-supplied OnRefresh callback, and
 * delete navigates away to the controller list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Microsoft.AspNetCore.Components;
using InjectAttribute = Breezer.DependencyInjection.InjectAttribute;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ControllerDisplayActionProvider : BaseControllerDisplayActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<ControllerEditRetrieveModel, ControllerUpdateModel> _insertUpdateModalService { protected get; init; }
    [Inject] public DownloadControllerDataModalService _downloadModalService { protected get; init; }
    [Inject] public ControllerAllocationModalService _allocationModalService { protected get; init; }
    [Inject] public ControllerDeleteModalService _deleteModalService { protected get; init; }
    [Inject] public NavigationManager _navigationManager { protected get; init; }

    /// <summary>
    /// Callback assigned by the hosting page. AllocateController awaits it after a successful
    /// allocation, so it must be set before that action can be clicked.
    /// </summary>
    public Func<Task> OnRefresh { get; set; }

    public override async Task<List<UIAction<DisplayModelActionContext<ControllerModel>>>> GetActions(DisplayModelActionContext<ControllerModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();
        // Drops the base "Edit" and "List" actions. The permission-checked "Edit Controller" below
        // takes the edit slot, and this page offers no list action.
        var actions = (await base.GetActions(context)).Where(o => o.Name != "Edit" && o.Name != "List")
            .ToList();

        if (userContext.Permissions.CanEditControllers)
        {
            actions.Add(new UIAction<DisplayModelActionContext<ControllerModel>>()
            {
                Name = "Edit Controller",
                Description = "Edit Controller",
                Icon = SyritecIconConstants.Edit,
                IsPrimaryAction = true,
                ClickHandler = Edit
            });
        }

        if (userContext.Permissions.CanDownloadControllerData)
        {
            actions.Add(new UIAction<DisplayModelActionContext<ControllerModel>>()
            {
                Name = "Download Raw Data",
                Description = "Download Raw Controller Data",
                Icon = SyritecIconConstants.Download,
                IsPrimaryAction = false,
                ClickHandler = Download
            });
        }

        if (userContext.Permissions.CanAllocateControllers)
        {
            actions.Add(new UIAction<DisplayModelActionContext<ControllerModel>>()
            {
                Name = "Allocate Controller",
                Description = "Allocate Controller",
                IsPrimaryAction = false,
                ClickHandler = AllocateController,
                Icon = SyritecIconConstants.Allocate
            });
        }

        if (userContext.Permissions.CanDeleteControllers)
        {
            actions.Add(new UIAction<DisplayModelActionContext<ControllerModel>>()
            {
                Name = "Delete",
                Description = "Delete Controller and all Controller Data",
                IsPrimaryAction = false,
                ClickHandler = DeleteController,
                Icon = SyritecIconConstants.Delete
            });
        }

        return actions;
    }

    private async Task Edit(DisplayModelActionContext<ControllerModel> context)
    {
        // Opens the update modal for the shown controller's Id and reloads the displayed data only
        // if the modal reports a save.
        if (await _insertUpdateModalService.LaunchUpdateModal(context.Model.Id, "Update Controller"))
        {
            await context.DataSource.Refresh();
        }
    }

    private async Task Download(DisplayModelActionContext<ControllerModel> context)
    {
        // The download modal's outcome is not used here, and nothing is refreshed afterwards.
        await _downloadModalService.LaunchDownloadModal(context.Model);
    }

    private async Task AllocateController(DisplayModelActionContext<ControllerModel> context)
    {
        // The allocation modal takes both the Id and the serial number of the shown controller.
        if (await _allocationModalService.LaunchAddModal(context.Model.Id, context.Model.SerialNumber))
        {
            // Reloads the user context first and only then invokes the page's refresh callback.
            // Edit instead refreshes the display data source.
            await _userContextProvider.Refresh();
            await OnRefresh.Invoke();
        }
    }

    private async Task DeleteController(DisplayModelActionContext<ControllerModel> context)
    {
        // The full controller model goes to the delete modal here, while the list item provider
        // passes only the Id. After a confirmed delete, the shown controller is gone, so the page
        // navigates to the relative "Controller/List" route instead of refreshing.
        if (await _deleteModalService.LaunchDeleteModal(context.Model))
        {
            _navigationManager.NavigateTo("Controller/List");
        }
    }
}
