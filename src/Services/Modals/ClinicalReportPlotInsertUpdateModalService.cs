using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching ClinicalReportPlot Insert and Update modals.
/// </summary>
public class ClinicalReportPlotInsertUpdateModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for updating a plot.
    /// </summary>
    /// <param name="plotId">The updated plot Id.</param>
    /// <param name="plotName">The updated plot name.</param>
    public async Task<bool> LaunchUpdateModal(Guid plotId, string plotName)
    {
        // The key must match the modal's ModelId parameter, which the modal uses to load the plot.
        var modalParameters = new ModalParameters
                              {
                                  { "ModelId", plotId },
                              };

        var result = await _modalService.Show<ClinicalReportPlotUpdateModal>($"Update Plot {plotName}", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Launches the modal for adding a plot.
    /// </summary>
    public async Task<bool> LaunchInsertModal()
    {
        var modalParameters = new ModalParameters();

        var result = await _modalService.Show<ClinicalReportPlotInsertModal>("Add New Plot", modalParameters).Result;

        return result.GetBoolResult();
    }
}
