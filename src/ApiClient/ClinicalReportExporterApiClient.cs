/*
 * Client for IClinicalReportExporter. It posts a ClinicalReportExportCreateModel to the Export
 * endpoint and returns the resulting DocumentDataModel, and UrlFor_Export gives that endpoint's
 * address.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models.Documents;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ClinicalReportExporterApiClient : BaseApiClient, IClinicalReportExporter
{
    public ClinicalReportExporterApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// Export passes the create model to BasePost, so this URI is built from the action name and
    /// the extra parameters only.
    /// </summary>
    public virtual string UrlFor_Export(ClinicalReportExportCreateModel createModel, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("Export", CombineParameters(additionalParameters));
    public Task<DocumentDataModel> Export(ClinicalReportExportCreateModel createModel) => BasePost<ClinicalReportExportCreateModel, DocumentDataModel>("Export", createModel);

}
