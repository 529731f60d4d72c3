/*
 * Client for IRawDataExporter. It requests a raw data download for a ControllerDataFilter through
 * BaseGet and returns it as a DocumentDataModel, and UrlFor_Download builds the same address.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models.Documents;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class RawDataExporterApiClient : BaseApiClient, IRawDataExporter
{
    public RawDataExporterApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// The filter goes in under the key dataFilter, which is the same key Download sends.
    /// </summary>
    public virtual string UrlFor_Download(ControllerDataFilter dataFilter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("Download", CombineParameters(additionalParameters, ParameterValue(nameof(dataFilter), dataFilter)));
    public Task<DocumentDataModel> Download(ControllerDataFilter dataFilter) => BaseGet<DocumentDataModel>("Download", ParameterValue(nameof(dataFilter), dataFilter));

}
