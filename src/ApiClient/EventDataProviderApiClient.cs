/*
 * Client for IEventDataProvider. It sends a ControllerDataFilter as a named parameter to the
 * GetEventData endpoint through BaseGet and returns the list of EventDataPoint values.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class EventDataProviderApiClient : BaseApiClient, IEventDataProvider
{
    public EventDataProviderApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// Unlike the clients that post a model, this one puts the filter into the URI built by
    /// CreateUri.
    /// </summary>
    public virtual string UrlFor_GetEventData(ControllerDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetEventData", CombineParameters(additionalParameters, ParameterValue(nameof(filter), filter)));
    public Task<List<EventDataPoint>> GetEventData(ControllerDataFilter filter) => BaseGet<List<EventDataPoint>>("GetEventData", ParameterValue(nameof(filter), filter));

}
