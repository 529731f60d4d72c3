/*
 * Adds a controller allocation check to the generic patient insert dialog. A patient with no
 * controller passes straight to the base submit. Otherwise the conflict provider is asked about
 * assigning that controller within the patient's practice. A reported conflict shows a Yes/No
 * prompt whose text comes from the message provider, and only a clean result or a Yes lets the
 * insert go ahead.
 */
#nullable enable
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Patient;

public class PatientInsertModal : SyritecInsertModal<PatientEditRetrieveModel,PatientUpdateModel>
{
    [Inject]
    public IControllerAllocationConflictProvider _controllerAllocationConflictProvider { protected get; init; } = default!;

    [Inject]
    public ControllerAllocationConflictMessageProvider _controllerAllocationConflictMessageProvider { protected get; init; } = default!;

    [Inject]
    public MessageBoxService _messageBoxService { protected get; init; } = default!;

    protected override async Task OnValidSubmit()
    {
        if (await ConfirmSubmit())
        {
            // When the check is declined, this method returns without closing, and the wrapper
            // restores the form with its values unchanged.
            await base.OnValidSubmit();
        }
    }

    private async Task<bool> ConfirmSubmit()
    {
        if (modelForEdit.Controller == null)
        {
            return true;
        }
        // ParentPractice is read here without a null check, so any model that has a controller
        // needs a practice set as well.
        var result = await _controllerAllocationConflictProvider.GetConflictForPatientAssignment(modelForEdit.Controller.Id, modelForEdit.ParentPractice.Id, modelForEdit.Id);
        if(result.HasConflict == false)
        {
            return true;
        }
        // Returns true only when the user answers Yes.
        return await _messageBoxService.ConfirmationPrompt("Are you sure?", _controllerAllocationConflictMessageProvider.GetConflictMessage(modelForEdit.Controller, result), "Yes", "No");
    }
}
