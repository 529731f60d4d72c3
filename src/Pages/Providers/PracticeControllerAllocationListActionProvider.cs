/*
 * Builds the list-level actions for controller allocations: one primary Allocate Controller
 * button, offered only when the current user may allocate controllers. Clicking it opens the add
 * modal for DefaultController and, on success, runs OnRefresh and reloads the list.
 * DefaultController and OnRefresh are set from outside, by the list actions component, before any
 * click.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeControllerAllocationListActionProvider : ActionProvider<ListActionContext<PracticeControllerAllocationModel>>
{
    [Inject]
    internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject]
    public ControllerAllocationModalService _modalService { protected get; init; }



    public Func<Task> OnRefresh { get; set; }
    public ControllerModel DefaultController { get; set; }


    public override async Task<List<UIAction<ListActionContext<PracticeControllerAllocationModel>>>> GetActions(ListActionContext<PracticeControllerAllocationModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();
        List<UIAction<ListActionContext<PracticeControllerAllocationModel>>> actions = new();

        // Without the permission the returned list is empty, so no button shows.
        if (userContext.Permissions.CanAllocateControllers)
        {
            actions.Add(new()
            {
                Name = "Allocate Controller",
                Description = "Allocate Controller",
                Icon = SyritecIconConstants.Allocate,
                IsPrimaryAction = true,
                ClickHandler = CreateNew
            });
        }

        return actions;
    }



    private async Task CreateNew(ListActionContext<PracticeControllerAllocationModel> context)
    {
        // DefaultController must be assigned before the button is clicked, else its Id read
        // throws.
        var result = await _modalService.LaunchAddModal(DefaultController.Id, DefaultController.SerialNumber);
        // A false result, such as a cancelled modal, leaves both the caller and the list
        // untouched.
        if (result)
        {
            if (OnRefresh != null)
            {
                // The caller's callback runs first and is awaited before the list's own data
                // source reloads.
                await OnRefresh();
            }
            await context.DataSource.Refresh();
        }
    }
}
