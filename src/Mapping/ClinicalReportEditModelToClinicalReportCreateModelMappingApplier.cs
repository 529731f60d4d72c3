/*
 * Turns a clinical report edit model into a create model. Exactly one of controller id or patient
 * id is set, chosen by UsePatient, and the report window is resolved into StartAt and EndAt. Each
 * override sets one target property and returns a completed task.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using NodaTime;
using SyriTec.DataViewer.Common.Utilities;

namespace SyriTec.DataViewer.Web.UI.Mapping;

public class ClinicalReportEditModelToClinicalReportCreateModelMappingApplier :
	BaseClinicalReportEditModelToClinicalReportCreateModelMappingApplier
{
	protected override Task MapControllerId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
	{
		// When UsePatient is true the controller id stays null, so the create model never carries
		// both ids.
		to.ControllerId = !from.UsePatient ? from.Controller.Id : null;
		return Task.CompletedTask;
	}

	protected override Task MapPatientId(ClinicalReportEditModel from, ClinicalReportCreateModel to)
	{
		to.PatientId = from.UsePatient ? from.Patient.Id : null;
		return Task.CompletedTask;
	}

	protected override Task MapStartAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
	{
		var timeSpan = from.Timeframe.ReportDuration.ToTimeSpan();

		// The edge the user edited is the anchor, and the other edge is derived from
		// ReportDuration. MapEndAt uses the same rule, so the two edges always stay one duration
		// apart.
		if (from.Timeframe.EditStartTime)
		{
			to.StartAt = from.Timeframe.StartAt.ToTimeZone(DateTimeZone.Utc, from.ReportTimeZoneState.TimeZone);
		}
		else
		{
			// Example: an end of 12:00 with a duration of 2 hours gives a start of 10:00, after
			// ToTimeZone with UTC and the report time zone.
			to.StartAt = from.Timeframe.EndAt.ToTimeZone(DateTimeZone.Utc, from.ReportTimeZoneState.TimeZone) - timeSpan;
		}

		return Task.CompletedTask;
	}

	protected override Task MapEndAt(ClinicalReportEditModel from, ClinicalReportCreateModel to)
	{
		var timeSpan = from.Timeframe.ReportDuration.ToTimeSpan();

		if (from.Timeframe.EditStartTime)
		{
			to.EndAt = from.Timeframe.StartAt.ToTimeZone(DateTimeZone.Utc, from.ReportTimeZoneState.TimeZone) + timeSpan;
		}
		else
		{
			to.EndAt = from.Timeframe.EndAt.ToTimeZone(DateTimeZone.Utc, from.ReportTimeZoneState.TimeZone);
		}

		return Task.CompletedTask;
	}
}
