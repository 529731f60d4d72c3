/*
 * Shows a patient summary whose controller text is the controller's serial number, or a
 * placeholder when no controller is set.
 */
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Patient;

[Authorize]
public partial class SummaryForPatient : SummaryFor<PatientSummaryModel>
{
	protected virtual string Controller => Value.Controller == null ? "No Controller" : Value.Controller.SerialNumber;
}
