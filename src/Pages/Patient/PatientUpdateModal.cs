/*
 * Applies the same controller allocation check as the patient insert dialog to patient edits, but
 * injects the concrete API client as the conflict provider. A patient with no controller skips the
 * check. Otherwise a reported conflict raises a Yes/No prompt, and the base update, with its
 * mapping and save, runs only on a clean result or a Yes.
 */
#nullable enable
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.ApiClient;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Patient;

public class PatientUpdateModal : SyritecUpdateModal<PatientEditRetrieveModel, PatientUpdateModel>
{
    [Inject]
    public ControllerAllocationConflictProviderApiClient _controllerAllocationConflictProvider { protected get; init; } = default!;

    [Inject]
    public ControllerAllocationConflictMessageProvider _controllerAllocationConflictMessageProvider { protected get; init; } = default!;

    [Inject]
    public MessageBoxService _messageBoxService { protected get; init; } = default!;

    protected override async Task OnValidSubmit()
    {
        if (await ConfirmSubmit())
        {
            // A No skips the update, and the form comes back with the user's edits intact.
            await base.OnValidSubmit();
        }
    }

    private async Task<bool> ConfirmSubmit()
    {
        if (modelForEdit.Controller == null)
        {
            return true;
        }
        // The patient's own Id is passed along with the controller and practice ids.
        var result = await _controllerAllocationConflictProvider.GetConflictForPatientAssignment(modelForEdit.Controller.Id, modelForEdit.ParentPractice.Id, modelForEdit.Id);
        if (result.HasConflict == false)
        {
            return true;
        }
        // The message is built from the controller and the conflict result; the update runs only
        // on Yes.
        return await _messageBoxService.ConfirmationPrompt("Are you sure?", _controllerAllocationConflictMessageProvider.GetConflictMessage(modelForEdit.Controller, result), "Yes", "No");
    }
}
