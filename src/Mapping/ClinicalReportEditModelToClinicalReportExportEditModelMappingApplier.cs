/*
 * Builds an export edit model from a report edit model. The window becomes a single start-anchored
 * timeframe, and patient or controller is kept according to UsePatient. The time zone state is
 * passed through, and the plot set starts empty.
 */
using SyriTec.DataViewer.Web.UI.Pages.Report;
using NodaTime;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.UI.Mapping;

public class ClinicalReportEditModelToClinicalReportExportEditModelMappingApplier:
	BaseClinicalReportEditModelToClinicalReportExportEditModelMappingApplier
{
	protected override Task MapTimeframes(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
	{
		DateTime start;

		// A start the user edited is kept as entered, with no time zone conversion.
		if (from.Timeframe.EditStartTime) start = from.Timeframe.StartAt;
		else
		{
			// Otherwise the start is the converted end minus the duration. It is then passed
			// through ToTimeZone again with the report time zone and null.
			start = from.Timeframe.EndAt.ToTimeZone(DateTimeZone.Utc, from.ReportTimeZoneState.TimeZone) - from.Timeframe.ReportDuration.ToTimeSpan();
			start = start.ToTimeZone(from.ReportTimeZoneState.TimeZone, null);
		}

		to.Timeframes = new List<ReportTimeframeEditModel>()
		{
			new ()
			{
				ReportDuration = from.Timeframe.ReportDuration,
				MinMaxDateRange = from.Timeframe.MinMaxDateRange,
				StartAt = start,
				EditStartTime = true
			}
		};

		return Task.CompletedTask;
	}

	protected override Task MapPatient(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
	{
		to.Patient = from.UsePatient ? from.Patient : null;
		return Task.CompletedTask;
	}

	protected override Task MapController(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
	{
		to.Controller = from.UsePatient ?null : from.Controller;
		return Task.CompletedTask;
	}

	protected override Task MapPlots(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
	{
		// Plots are not copied, so the export always begins with an empty set.
		to.Plots = new HashSet<DataPlotModel>();
		return Task.CompletedTask;
	}

	protected override Task MapReportTimeZoneState(ClinicalReportEditModel from, ClinicalReportExportEditModel to)
	{
		to.ReportTimeZoneState = from.ReportTimeZoneState;
		return Task.CompletedTask;
	}
}
