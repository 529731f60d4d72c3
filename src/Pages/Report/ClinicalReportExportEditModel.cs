/*
 * Holds the PDF export dialog's inputs: patient, controller, a list of timeframes, chosen plots,
 * report type and time-zone state. Both collections start empty rather than null.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

/// <summary>Form model of the PDF export dialog: one document is exported per timeframe.</summary>
public class ClinicalReportExportEditModel
{
	public PatientSummaryModel Patient { get; set; }

	public ControllerModel Controller { get; set; }

	public List<ReportTimeframeEditModel> Timeframes { get; set; } = new();

	/// <summary>
	/// Being a set, it keeps one entry per plot as far as DataPlotModel equality decides.
	/// </summary>
	public HashSet<DataPlotModel> Plots { get; set; } = new();

	public ReportType ReportType { get; set; }

	public ReportTimeZoneState ReportTimeZoneState { get; set; }
}
