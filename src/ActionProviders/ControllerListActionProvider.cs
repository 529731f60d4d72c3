/*
 * Supplies list-level actions for the controller list. It replaces the base provider's "Create
 * New" action with one that appears only for users allowed to add controllers and that opens the
 * controller add modal.
 */
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using System.Collections.Generic;
using System.Linq;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ControllerListActionProvider : BaseControllerListActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<ControllerEditRetrieveModel, ControllerUpdateModel> _modalService { protected get; init; }

    public override async Task<List<UIAction<ListActionContext<ControllerListModel>>>> GetActions(ListActionContext<ControllerListModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();
        // Removes the base "Create New" before possibly re-adding it below. This way the list
        // never holds two actions of that name, and users without the add permission get none.
        var actions = (await base.GetActions(context)).Where(o => o.Name != "Create New").ToList();

        if (userContext.Permissions.CanAddControllers)
        {
            actions.Add(new UIAction<ListActionContext<ControllerListModel>>()
            {
                Name = "Create New",
                Description = "Create New Controller",
                Icon = SyritecIconConstants.Add,
                IsPrimaryAction = true,
                ClickHandler = CreateNew

            });
        }

        return actions;
    }

    private async Task CreateNew(ListActionContext<ControllerListModel> context)
    {
        // Reloads the list only when the add modal reports success; a false result leaves it
        // unchanged.
        if (await _modalService.LaunchAddModal("Create New Controller"))
        {
            await context.DataSource.Refresh();
        }
    }
}
