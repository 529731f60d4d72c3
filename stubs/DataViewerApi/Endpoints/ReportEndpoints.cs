// Stand-in for the DataViewer web API server (not part of this repository's product): the clinical report and its PDF export.
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;

namespace DataViewerApi;

public static class ReportEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var report = api.MapGroup("ClinicalReport");
        report.Post("GetData", c =>
        {
            var model = c.Body<ClinicalReportCreateModel>();
            try
            {
                return ReportBuilder.Build(c, model.PatientId, model.ControllerId, model.StartAt, model.EndAt);
            }
            catch (ApiException e)
            {
                // The report dialog sends its users to the exception log for the reason.
                c.S.Log("ClinicalReport.GetData", $"The report could not be created: {e.Message}", $"Patient {model.PatientId}, controller {model.ControllerId}, {model.StartAt:O} to {model.EndAt:O}");
                throw;
            }
        });
        report.Get("GetParameters", c =>
        {
            var (controller, _) = ReportBuilder.Resolve(c, null, c.Q<Guid>("controllerId"));
            return ReportBuilder.Parameters(c.S, controller.Id, c.Q<DateTime>("start"), c.Q<DateTime>("end"));
        });
        api.MapGroup("ClinicalReportExporter").Post("Export", c => ReportPdf.Render(c, c.Body<ClinicalReportExportCreateModel>()));
    }
}
