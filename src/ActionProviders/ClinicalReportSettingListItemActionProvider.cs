/*
 * Supplies per-row actions for clinical report settings. Users with the report configuration edit
 * permission get an Update action followed by the base Delete action, and everyone else gets none.
 * Update opens the shared insert/update modal for the row and refreshes the data source only when
 * the modal returns true.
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

public class ClinicalReportSettingListItemActionProvider : BaseClinicalReportSettingListItemActionProvider
{

    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
    [Inject] public InsertUpdateModalService<ClinicalReportSettingEditRetrieveModel, ClinicalReportSettingUpdateModel> _modalService { protected get; init; }

    /// <inheritdoc />
    public override async Task<List<UIAction<ListItemModelActionContext<ClinicalReportSettingListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportSettingListModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();

        // Returning early skips the base provider entirely, so no base action, Delete included,
        // reaches a user without edit rights.
        if (!userContext.Permissions.CanEditReportConfiguration)
        {
            return new List<UIAction<ListItemModelActionContext<ClinicalReportSettingListModel>>>();
        }

        var task = (await base.GetActions(context)).Where(o => o.Name == "Delete").ToList();

        // Inserted at index 0 so Update comes before Delete; the description embeds the row's
        // Name.
        task.Insert(0, new UIAction<ListItemModelActionContext<ClinicalReportSettingListModel>> { Name = "Update", Description = $"Update {context.Model.Name}",
            IsPrimaryAction = true, Icon = SyritecIconConstants.Edit, ClickHandler = Edit });

        return task;
    }

    private async Task Edit(ListItemModelActionContext<ClinicalReportSettingListModel> context)
    {
        if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.Name))
        {
            await context.DataSource.Refresh();
        }
    }


}
