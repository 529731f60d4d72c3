/*
 * Supplies list-level actions for practices. Any base Create New action is replaced by one that
 * opens the add modal and is shown only to users allowed to add practices. The list is refreshed
 * after a successful add.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeListActionProvider : BasePracticeListActionProvider
{

    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<PracticeEditRetrieveModel, PracticeUpdateModel> _modalService { protected get; init; }

    public override async Task<List<UIAction<ListActionContext<PracticeListModel>>>> GetActions(ListActionContext<PracticeListModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();

        // Removing the base Create New first avoids a duplicate name when the custom one is
        // appended, and it hides creation from users lacking CanAddPractices.
        var actions = (await base.GetActions(context)).Where(o => o.Name != "Create New").ToList();

        if (userContext.Permissions.CanAddPractices)
        {
            actions.Add(new UIAction<ListActionContext<PracticeListModel>> { Name = "Create New", Description = "Create New Practice", Icon = SyritecIconConstants.Add, IsPrimaryAction = true, ClickHandler = CreateNew });
        }


            return actions;

        
    }

    public async Task CreateNew(ListActionContext<PracticeListModel> context)
    {
        // A false result from the modal leaves the list untouched.
        if (await _modalService.LaunchAddModal("Add New Practice"))
        {
            await context.DataSource.Refresh();
        }
    }


}
