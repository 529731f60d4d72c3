/*
 * Builds the toolbar actions for the clinical report plot list. A single primary Create action is
 * offered only when the current user may edit report configuration. Choosing it opens the insert
 * modal, and the list is reloaded only if the modal reports success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ClinicalReportPlotListActionProvider : BaseClinicalReportPlotListActionProvider
{

    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
    [Inject] public ClinicalReportPlotInsertUpdateModalService _modalService { protected get; init; }

    /// <inheritdoc />
    public override async Task<List<UIAction<ListActionContext<ClinicalReportPlotListModel>>>> GetActions(ListActionContext<ClinicalReportPlotListModel> context)
    {

        var actions = new List<UIAction<ListActionContext<ClinicalReportPlotListModel>>>();
        
        // Permissions are read again on every GetActions call. Without the edit permission the
        // returned list is empty, since no base actions are merged in.
        if ((await _userContextProvider.GetAsync()).Permissions.CanEditReportConfiguration)
        {
            actions.Add(new() { Name = "Create", Description = "Create New Plot", Icon = SyritecIconConstants.Add, IsPrimaryAction = true, ClickHandler = Create });
        }


        return actions;
    }

    private async Task Create(ListActionContext<ClinicalReportPlotListModel> context)
    {
        if (await _modalService.LaunchInsertModal())
        {
            await context.DataSource.Refresh();
        }
    }


}
