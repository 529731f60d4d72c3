/*
 * Client-side implementation of IBulkDataProvider. It forwards a multi-series filter to the
 * GetMultiplePlotData endpoint through the inherited BaseApiClient helpers, using the HTTP client
 * held by the injected ApiHttpClient.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class BulkDataProviderApiClient : BaseApiClient, IBulkDataProvider
{
    public BulkDataProviderApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// GetMultiplePlotData passes the filter to BasePost, so this URI is built only from the action
    /// name and the extra parameters.
    /// </summary>
    public virtual string UrlFor_GetMultiplePlotData(MultiSeriesDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetMultiplePlotData", CombineParameters(additionalParameters));
    public Task<MultiBulkDataResult> GetMultiplePlotData(MultiSeriesDataFilter filter) => BasePost<MultiSeriesDataFilter, MultiBulkDataResult>("GetMultiplePlotData", filter);

}
