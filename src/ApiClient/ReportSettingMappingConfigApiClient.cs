/*
 * Client for the report setting mapping service. It offers two yes/no checks, one for indexed
 * events on a setting and one for whether a setting name is in use. It also covers an update
 * passed to BasePost, an insert that returns a bool, and a lookup of a setting for editing by id.
 * Every call except UpdateSetting goes through BaseGet with its arguments as named parameters.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ReportSettingMappingConfigApiClient : BaseApiClient, IReportSettingMappingConfigWebService
{
    public ReportSettingMappingConfigApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    public virtual string UrlFor_HasIndexedEvents(Guid setting, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("HasIndexedEvents", CombineParameters(additionalParameters, ParameterValue(nameof(setting), setting)));
    public Task<bool> HasIndexedEvents(Guid setting) => BaseGet<bool>("HasIndexedEvents", ParameterValue(nameof(setting), setting));


    /// <summary>
    /// settingName is sent as a plain string value, and how empty or null names are handled is left
    /// to ParameterValue and the server.
    /// </summary>
    public virtual string UrlFor_SettingNameInUse(string settingName, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("SettingNameInUse", CombineParameters(additionalParameters, ParameterValue(nameof(settingName), settingName)));
    public Task<bool> SettingNameInUse(string settingName) => BaseGet<bool>("SettingNameInUse", ParameterValue(nameof(settingName), settingName));


    /// <summary>
    /// UpdateSetting hands its model to BasePost, so only the extra parameters form this URI.
    /// </summary>
    public virtual string UrlFor_UpdateSetting(SettingMappingUpdateParametersModel parameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("UpdateSetting", CombineParameters(additionalParameters));
    public Task UpdateSetting(SettingMappingUpdateParametersModel parameters) => BasePost("UpdateSetting", parameters);


    /// <summary>
    /// Unlike UpdateSetting, the insert model is passed as a named parameter and sent through
    /// BaseGet, and the bool result is returned to the caller.
    /// </summary>
    public virtual string UrlFor_InsertSetting(SettingMappingInsertParametersModel parameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("InsertSetting", CombineParameters(additionalParameters, ParameterValue(nameof(parameters), parameters)));
    public Task<bool> InsertSetting(SettingMappingInsertParametersModel parameters) => BaseGet<bool>("InsertSetting", ParameterValue(nameof(parameters), parameters));


    public virtual string UrlFor_GetSettingMappingForEdit(Guid id, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetSettingMappingForEdit", CombineParameters(additionalParameters, ParameterValue(nameof(id), id)));
    public Task<SettingMappingEditRetrieveModel> GetSettingMappingForEdit(Guid id) => BaseGet<SettingMappingEditRetrieveModel>("GetSettingMappingForEdit", ParameterValue(nameof(id), id));

}
