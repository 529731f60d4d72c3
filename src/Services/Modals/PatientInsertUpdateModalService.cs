using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.UI.Pages.Patient;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching Patient Insert and Update modals.
/// </summary>
public class PatientInsertUpdateModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for adding a patient.
    /// </summary>
    /// <returns>True if the user adds an patient.</returns>
    public async Task<bool> LaunchAddModal()
    {
        var modalParameters = new ModalParameters();

        var result = await _modalService.Show<PatientInsertModal>("Add new Patient", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Launches the modal for updating a patient.
    /// </summary>
    /// <param name="patientId">The updated patient Id.</param>
    /// <param name="patientIdentifier">The updated patient identifier.</param>
    /// <returns>True if the user updates the patient.</returns>
    public async Task<bool> LaunchUpdateModal(Guid patientId, string patientIdentifier)
    {
        var modalParameters = new ModalParameters
                              {
                                  { "ModelId", patientId },
                              };

        var result = await _modalService.Show<PatientUpdateModal>($"Update Patient {patientIdentifier}", modalParameters).Result;

        return result.GetBoolResult();
    }
}
