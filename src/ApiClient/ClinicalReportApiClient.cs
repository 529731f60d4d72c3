/*
 * Client for the clinical report web service. GetParameters sends a controller id and a start/end
 * window as named parameters through BaseGet. GetData passes a ClinicalReportCreateModel to
 * BasePost. Each UrlFor_ method builds the address of the matching call without sending anything.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.Shared.Models.BulkData;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ClinicalReportApiClient : BaseApiClient, IClinicalReportWebService
{
    public ClinicalReportApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    public virtual string UrlFor_GetParameters(Guid controllerId, DateTime start, DateTime end, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetParameters", CombineParameters(additionalParameters, ParameterValue(nameof(controllerId), controllerId), ParameterValue(nameof(@start), @start), ParameterValue(nameof(end), end)));
    public Task<List<ClinicalReportParameterData>> GetParameters(Guid controllerId, DateTime start, DateTime end) => BaseGet<List<ClinicalReportParameterData>>("GetParameters", ParameterValue(nameof(controllerId), controllerId), ParameterValue(nameof(@start), @start), ParameterValue(nameof(end), end));

    /// <summary>
    /// GetData hands its model to BasePost, so only the extra parameters go into this URI.
    /// </summary>
    public virtual string UrlFor_GetData(ClinicalReportCreateModel model, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetData", CombineParameters(additionalParameters));
    public Task<ClinicalReportDataResult> GetData(ClinicalReportCreateModel model) => BasePost<ClinicalReportCreateModel, ClinicalReportDataResult>("GetData", model);

}
