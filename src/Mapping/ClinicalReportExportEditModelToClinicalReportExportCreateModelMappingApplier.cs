/*
 * Flattens an export edit model into an export create model. Patient, controller and plots are
 * reduced to their ids, and the time zone state to its time zone Id.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Pages.Report;

namespace SyriTec.DataViewer.Web.UI.Mapping;

public class ClinicalReportExportEditModelToClinicalReportExportCreateModelMappingApplier:
	BaseClinicalReportExportEditModelToClinicalReportExportCreateModelMappingApplier
{
	protected override Task MapControllerId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
	{
		// A null Controller yields a null id rather than an exception. The export mapping leaves
		// Controller null when UsePatient is set.
		to.ControllerId = from.Controller?.Id;
		return Task.CompletedTask;
	}

	protected override Task MapPatientId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
	{
		to.PatientId = from.Patient?.Id;
		return Task.CompletedTask;
	}
	
	protected override Task MapPlotIds(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
	{
		// Plots must be non-null here. An empty set gives an empty list.
		to.PlotIds = from.Plots.Select(p => p.Id).ToList();
		return Task.CompletedTask;
	}

	protected override Task MapTimeZoneId(ClinicalReportExportEditModel from, ClinicalReportExportCreateModel to)
	{
		to.TimeZoneId = from.ReportTimeZoneState.TimeZone.Id;
		return Task.CompletedTask;
	}
}
