/*
 * Builds the warning shown when a controller is already held by a patient, a practice or both. It
 * picks one of three phrasings from which existing owners are set, and always ends with the same
 * loss-of-access sentence.
 */
using SyriTec.DataViewer.Web.Shared.Models.Allocation;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace SyriTec.DataViewer.Web.UI.Services;

public class ControllerAllocationConflictMessageProvider
{
    public string GetConflictMessage(ControllerModel controller, ControllerAllocationConflictResultModel conflict)
    {
        var messageAllocationPart = $"The controller {controller.SerialNumber} is currently assigned to ";
        // Both owners take the combined phrasing. A patient alone takes the patient phrasing.
        // Otherwise the practice is used.
        if (conflict.ExistingPatient != null && conflict.ExistingPractice != null)
        {
            messageAllocationPart +=
                $" patient {conflict.ExistingPatient.Identifier} and practice '{conflict.ExistingPractice.Name}'.";
        }
        else if (conflict.ExistingPatient != null)
        {
            messageAllocationPart += $" patient {conflict.ExistingPatient.Identifier}.";
        }
        else
        {
            // Reached whenever no patient is set, so the conflict must carry a practice here. Its
            // name is read without a null check.
            messageAllocationPart += $" practice '{conflict.ExistingPractice.Name}'.";
        }

        messageAllocationPart += " Completing this action will cause them to lose access.";
        return messageAllocationPart;
    }
}
