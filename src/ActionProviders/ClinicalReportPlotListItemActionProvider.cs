/*
 * Supplies per-row actions for the clinical report plot list by filtering the base provider's
 * actions and adding an Edit action that opens the update modal for the row's plot. Both actions
 * depend on the same report configuration edit permission, so users without it see no row actions
 * at all.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ClinicalReportPlotListItemActionProvider : BaseClinicalReportPlotListItemActionProvider
{


    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
    [Inject] public ClinicalReportPlotInsertUpdateModalService _modalService { protected get; init; }



    /// <inheritdoc />
    public override async Task<List<UIAction<ListItemModelActionContext<ClinicalReportPlotListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportPlotListModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();


        // Keeps only the base Delete action, and only when the user can edit; every other base
        // action is dropped. Because the permission is tested inside the predicate, a user without
        // it ends up with an empty list.
        var task = (await base.GetActions(context))

                .Where(o => o.Name == "Delete" && userContext.Permissions.CanEditReportConfiguration).ToList();



        if (userContext.Permissions.CanEditReportConfiguration)
        {

            task.Insert(0, new UIAction<ListItemModelActionContext<ClinicalReportPlotListModel>>
            {
                Name = "Edit",
                Description = "Edit Plot",
                Icon = SyritecIconConstants.Edit,
                IsPrimaryAction = true,
                ClickHandler = Edit
            });

        }


        return task;
    }

    private async Task Edit(ListItemModelActionContext<ClinicalReportPlotListModel> context)
    {
        if (await _modalService.LaunchUpdateModal(context.Model.Id, context.Model.Name))
        {
            await context.DataSource.Refresh();
        }
    }


}
