/*
 * Produces copies of report and download parameter models with their date values moved from one
 * time zone to another, using a ToTimeZone extension from the common utilities on each date field.
 * Nested models are converted by calling the matching overload: a clinical report converts its
 * timeframe, and an export converts every timeframe in its list. Either zone left null is treated
 * as UTC, and each call builds and returns a new model.
 */
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using NodaTime;

namespace SyriTec.DataViewer.Web.UI.Utilities;

public static class TimeZoneExtensions
{
	public static ReportTimeframeEditModel ToTimeZone(this ReportTimeframeEditModel reportTimeframeEditModel, DateTimeZone timeZone, DateTimeZone? previousTimeZone = null)
	{
		// These null defaults let a caller pass only the target zone; previousTimeZone then falls
		// back to UTC, so the stored values are read as UTC times.
		timeZone ??= DateTimeZone.Utc;
		previousTimeZone ??= DateTimeZone.Utc;

		var output = new ReportTimeframeEditModel
		{
			StartAt = reportTimeframeEditModel.StartAt.ToTimeZone(timeZone, previousTimeZone),
			EndAt = reportTimeframeEditModel.EndAt.ToTimeZone(timeZone, previousTimeZone),
			EditStartTime = reportTimeframeEditModel.EditStartTime,
			ReportDuration = reportTimeframeEditModel.ReportDuration,
			ReportDateRangeType = reportTimeframeEditModel.ReportDateRangeType,
			MinMaxDateRange = reportTimeframeEditModel.MinMaxDateRange?.ToTimeZone(timeZone, previousTimeZone) ?? null
		};
		return output;
	}

	public static ClinicalReportEditModel ToTimeZone(this ClinicalReportEditModel clinicalReportEditModel, DateTimeZone timeZone, DateTimeZone? previousTimeZone = null)
	{
		timeZone ??= DateTimeZone.Utc;
		previousTimeZone ??= DateTimeZone.Utc;
		var output = new ClinicalReportEditModel
		{
			Patient = clinicalReportEditModel.Patient,
			Controller = clinicalReportEditModel.Controller,
			UsePatient = clinicalReportEditModel.UsePatient,
			Timeframe = clinicalReportEditModel.Timeframe?.ToTimeZone(timeZone, previousTimeZone) ?? null
		};
		return output;
	}

	public static ClinicalReportExportEditModel ToTimeZone(this ClinicalReportExportEditModel clinicalReportExportEditModel, DateTimeZone timeZone, DateTimeZone? previousTimeZone = null)
	{
		timeZone ??= DateTimeZone.Utc;
		previousTimeZone ??= DateTimeZone.Utc;
		var output = new ClinicalReportExportEditModel
		{
			Patient = clinicalReportExportEditModel.Patient,
			Controller = clinicalReportExportEditModel.Controller,
			Timeframes = clinicalReportExportEditModel.Timeframes.Select(o => o.ToTimeZone(timeZone, previousTimeZone)).ToList(),
			Plots = clinicalReportExportEditModel.Plots,
			ReportType = clinicalReportExportEditModel.ReportType
		};
		return output;
	}

	public static DownloadControllerDataParametersModel ToTimeZone(this DownloadControllerDataParametersModel downloadControllerDataParametersModel, DateTimeZone timeZone, DateTimeZone? previousTimeZone = null)
	{
		timeZone ??= DateTimeZone.Utc;
		previousTimeZone ??= DateTimeZone.Utc;

		var output = new DownloadControllerDataParametersModel
		{
			Controller = downloadControllerDataParametersModel.Controller,
			StartDate = downloadControllerDataParametersModel.StartDate.ToTimeZone(timeZone, previousTimeZone),
			EndDate = downloadControllerDataParametersModel.EndDate.ToTimeZone(timeZone, previousTimeZone)
		};
		return output;
	}
}
