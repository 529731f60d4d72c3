using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching Data Plot Series Insert and Update modals.
/// </summary>
public class DataPlotSeriesInsertUpdateModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for adding a series.
    /// </summary>
    /// <returns>The added series, or null if the user cancels.</returns>
    public async Task<DataPlotSeriesEditRetrieveModel?> LaunchInsertModal()
    {
        var modelForEdit = new DataPlotSeriesEditRetrieveModel();

        var modalParameters = new ModalParameters
                              {
                                  { "modelForEdit", modelForEdit },
                              };

        var modalResult = await _modalService.Show<DataPlotSeriesInsertUpdateModal>("Add New Series To Plot", modalParameters).Result;

        // A cancelled modal carries no usable Data, so it is checked before the cast.
        if (modalResult.Cancelled)
        {
            return null;
        }

        return (DataPlotSeriesEditRetrieveModel)modalResult.Data;
    }

    /// <summary>
    /// Launches the modal for updating a series.
    /// </summary>
    /// <param name="modelForEdit">The series to update.</param>
    /// <returns>The updated series, or null if the user cancels.</returns>
    public async Task<DataPlotSeriesEditRetrieveModel?> LaunchUpdateModal(DataPlotSeriesEditRetrieveModel modelForEdit)
    {
        var modalParameters = new ModalParameters
                              {
                                  { "modelForEdit", modelForEdit },
                              };

        var modalResult = await _modalService.Show<DataPlotSeriesInsertUpdateModal>($"Update Series {modelForEdit.DisplayName}", modalParameters).Result;

        if (modalResult.Cancelled)
        {
            return null;
        }

        return (DataPlotSeriesEditRetrieveModel)modalResult.Data;
    }
}
