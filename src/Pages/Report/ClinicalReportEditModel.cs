using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

/// <summary>
/// Form model of the create/edit report dialog: a patient or a controller, one timeframe and the
/// report's time-zone state.
/// </summary>
public class ClinicalReportEditModel
{
	public PatientSummaryModel Patient { get; set; }

	public ControllerModel Controller { get; set; }

	public bool UsePatient { get; set; } = true;

	public ReportTimeframeEditModel Timeframe { get; set; } = new();

	public ReportTimeZoneState ReportTimeZoneState { get; set; }
}
