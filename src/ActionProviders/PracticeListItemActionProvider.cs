/*
 * Supplies per-row practice actions. Of the base actions only Display is kept, and Update and
 * Delete are then appended according to separate edit and delete permissions. Update opens the
 * shared practice modal. Delete is shown disabled with a reason when the row reports it cannot be
 * deleted, and otherwise asks for confirmation before calling the delete service. Both handlers
 * refresh the list's data source only after a change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeListItemActionProvider : BasePracticeListItemActionProvider
{

    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    [Inject] public InsertUpdateModalService<PracticeEditRetrieveModel, PracticeUpdateModel> _modalService { protected get; init; }

    [Inject] public required IConfirmationPromptService ConfirmationPromptService { protected get; init; }

    [Inject] public IDeleteModelService<PracticeUpdateModel> DeleteService { protected get; init; }

    /// <inheritdoc />
    public override async Task<List<UIAction<ListItemModelActionContext<PracticeListModel>>>> GetActions(ListItemModelActionContext<PracticeListModel> context)
    {

        var userContext = await _userContextProvider.GetAsync();

    


        // Every other base action, including any base Update or Delete, is discarded here, so the
        // permission-gated versions below are the only ones shown.
        var actions = (await base.GetActions(context)).Where(o => o.Name == "Display").ToList();

        if (userContext.Permissions.CanEditPractices)
        {
            actions.Add(new UIAction<ListItemModelActionContext<PracticeListModel>>() { Name = "Update", Description = "Update Practice", Icon = SyritecIconConstants.Edit, IsPrimaryAction = true, ClickHandler = Edit });

        }
        if (userContext.Permissions.CanDeletePractices)
        {
            actions.Add(new UIAction<ListItemModelActionContext<PracticeListModel>>
            {
                Name = "Delete",
                Description = "Delete Practice",
                Icon = SyritecIconConstants.Delete,
                IsPrimaryAction = false,
                ClickHandler = Delete,
                Disabled = !context.Model.CanDelete,
                DisabledReason = context.Model.CanDelete ? "" : $"Practice is in use"
            });
        }

        return actions;
    }

    private async Task Edit(ListItemModelActionContext<PracticeListModel> context)
    {
        if (await _modalService.LaunchUpdateModal(context.Model.Id, "Update Practice"))
        {
            await context.DataSource.Refresh();
        }
    }


    private async Task Delete(ListItemModelActionContext<PracticeListModel> context)
    {

        // The handler checks the same row flag itself, in addition to the disabled button.
        if (!context.Model.CanDelete) return;


        var isYes = await ConfirmationPromptService.Confirm("Delete?", "This action will delete any associated Practice Users.", "Yes", "No");

        if (isYes)
        {
            // Refresh runs only after the delete call completes; declining the prompt changes
            // nothing.
            await DeleteService.Delete(context.Model.Id);
            await context.DataSource.Refresh();
        }

    }


}
