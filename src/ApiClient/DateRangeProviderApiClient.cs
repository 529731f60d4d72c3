/*
 * Client for IDateRangeProvider. Each method requests a DateRangeInfo from the endpoint of the
 * same name and sends its arguments as named parameters through BaseGet. Three calls take a
 * ControllerDataFilter and one takes a SeriesDataFilter. Two take a bare controller id, and one of
 * those also takes a list of series ids. Each UrlFor_ method gives the address the matching call
 * uses, plus any extra parameters.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class DateRangeProviderApiClient : BaseApiClient, IDateRangeProvider
{
    public DateRangeProviderApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// The whole filter object is handed to ParameterValue under the key filter, and how it is
    /// turned into request data is left to the base class.
    /// </summary>
    public virtual string UrlFor_GetEventDataRange(ControllerDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetEventDataRange", CombineParameters(additionalParameters, ParameterValue(nameof(filter), filter)));
    public Task<DateRangeInfo> GetEventDataRange(ControllerDataFilter filter) => BaseGet<DateRangeInfo>("GetEventDataRange", ParameterValue(nameof(filter), filter));


    public virtual string UrlFor_GetControllerDataRange(ControllerDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetControllerDataRange", CombineParameters(additionalParameters, ParameterValue(nameof(filter), filter)));
    public Task<DateRangeInfo> GetControllerDataRange(ControllerDataFilter filter) => BaseGet<DateRangeInfo>("GetControllerDataRange", ParameterValue(nameof(filter), filter));


    /// <summary>
    /// This takes only the controller id, unlike GetControllerDataRange, which takes a full filter.
    /// </summary>
    public virtual string UrlFor_GetControllerDataRangeForReport(Guid controllerId, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetControllerDataRangeForReport", CombineParameters(additionalParameters, ParameterValue(nameof(controllerId), controllerId)));
    public Task<DateRangeInfo> GetControllerDataRangeForReport(Guid controllerId) => BaseGet<DateRangeInfo>("GetControllerDataRangeForReport", ParameterValue(nameof(controllerId), controllerId));


    /// <summary>
    /// seriesIds goes in as a single list-valued parameter alongside controllerId.
    /// </summary>
    public virtual string UrlFor_GetMaxSeriesDataRange(Guid controllerId, List<Guid> seriesIds, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetMaxSeriesDataRange", CombineParameters(additionalParameters, ParameterValue(nameof(controllerId), controllerId), ParameterValue(nameof(seriesIds), seriesIds)));
    public Task<DateRangeInfo> GetMaxSeriesDataRange(Guid controllerId, List<Guid> seriesIds) => BaseGet<DateRangeInfo>("GetMaxSeriesDataRange", ParameterValue(nameof(controllerId), controllerId), ParameterValue(nameof(seriesIds), seriesIds));


    /// <summary>
    /// This is the only method here that takes a SeriesDataFilter instead of a
    /// ControllerDataFilter.
    /// </summary>
    public virtual string UrlFor_GetSeriesDataRange(SeriesDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetSeriesDataRange", CombineParameters(additionalParameters, ParameterValue(nameof(filter), filter)));
    public Task<DateRangeInfo> GetSeriesDataRange(SeriesDataFilter filter) => BaseGet<DateRangeInfo>("GetSeriesDataRange", ParameterValue(nameof(filter), filter));


    public virtual string UrlFor_GetAlarmDataRange(ControllerDataFilter filter, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetAlarmDataRange", CombineParameters(additionalParameters, ParameterValue(nameof(filter), filter)));
    /// <summary>
    /// This has the same shape as GetEventDataRange and differs only in the endpoint name.
    /// </summary>
    public Task<DateRangeInfo> GetAlarmDataRange(ControllerDataFilter filter) => BaseGet<DateRangeInfo>("GetAlarmDataRange", ParameterValue(nameof(filter), filter));

}
