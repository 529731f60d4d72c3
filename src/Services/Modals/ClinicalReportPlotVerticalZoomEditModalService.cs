/*
 * Opens the vertical zoom edit modal for one plot axis, titled with the model's AxisLabel, and
 * hands the modal both the model and a range callback.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using SyriTec.DataViewer.Web.UI.Pages.Report.Models;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

public class ClinicalReportPlotVerticalZoomEditModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    public async Task LaunchEditModal(ClinicalReportPlotVerticalZoomEditModel model, Action<double, double> OnRangeUpdate)
    {
        ModalParameters modalParameters = new();
        modalParameters.Add("Model", model);
        modalParameters.Add("OnRangeUpdate", OnRangeUpdate);

        // The modal's result is awaited but not returned, so the task ends when the modal closes
        // and a new range can reach the caller only through OnRangeUpdate.
        await _modalService.Show<ClinicalReportPlotVerticalZoomEditModal>(model.AxisLabel, modalParameters).Result;
    }
}
