/*
 * Talks to the server's alarm-mapping endpoints: two GET checks that return bool, one asking
 * whether an alarm has indexed events and one asking about a code and index pair, plus an update,
 * an insert and a fetch of a mapping for editing. Each endpoint has a UrlFor_ builder that returns
 * its URL with any extra pairs merged in.
 */
using Breezer.Networking.HttpClients;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using Breezer.Web.ApiClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Networking.Models.QueryModels;
using Breezer.Networking.Models;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
	public class ReportAlarmMappingConfigApiClient : BaseApiClient, IReportAlarmMappingConfigWebService
	{
		public ReportAlarmMappingConfigApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
		{
		}

		public virtual string UrlFor_HasIndexedEvents(Guid alarm, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("HasIndexedEvents", CombineParameters(additionalParameters
					, ParameterValue(nameof(alarm), alarm)
				));

		public Task<bool> HasIndexedEvents(Guid alarm)
			=> BaseGet<bool>("HasIndexedEvents"
				, ParameterValue(nameof(alarm), alarm)
			);

		/// <summary>
		/// Returns the server's bool for the code and index pair, which are sent as two separate
		/// query keys.
		/// </summary>
		public virtual string UrlFor_CodeAndIndexInUse(Int32 code, Int32 index, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("CodeAndIndexInUse", CombineParameters(additionalParameters
					, ParameterValue(nameof(code), code)
					, ParameterValue(nameof(index), index)
				));

		public Task<bool> CodeAndIndexInUse(Int32 code, Int32 index)
			=> BaseGet<bool>("CodeAndIndexInUse"
				, ParameterValue(nameof(code), code)
				, ParameterValue(nameof(index), index)
			);

		/// <summary>
		/// The model is left out of the URL, matching UpdateAlarm, which sends it as the POST body
		/// rather than as a named parameter, so the link carries only the additional pairs.
		/// </summary>
		public virtual string UrlFor_UpdateAlarm(AlarmMappingUpdateParametersModel parameters, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("UpdateAlarm", CombineParameters(additionalParameters
				));

		public Task UpdateAlarm(AlarmMappingUpdateParametersModel parameters)
			=> BasePost("UpdateAlarm"
				, parameters
			);

		public virtual string UrlFor_InsertAlarm(AlarmMappingInsertParametersModel parameters, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("InsertAlarm", CombineParameters(additionalParameters
					, ParameterValue(nameof(parameters), parameters)
				));

		/// <summary>
		/// Unlike UpdateAlarm, the insert goes through BaseGet with the model as a named parameter
		/// and returns a bool from the server, so the model travels in whatever form ParameterValue
		/// encodes it.
		/// </summary>
		public Task<bool> InsertAlarm(AlarmMappingInsertParametersModel parameters)
			=> BaseGet<bool>("InsertAlarm"
				, ParameterValue(nameof(parameters), parameters)
			);

		public virtual string UrlFor_GetAlarmMappingForEdit(Guid id, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("GetAlarmMappingForEdit", CombineParameters(additionalParameters
					, ParameterValue(nameof(id), id)
				));

		public Task<AlarmMappingEditRetrieveModel> GetAlarmMappingForEdit(Guid id)
			=> BaseGet<AlarmMappingEditRetrieveModel>("GetAlarmMappingForEdit"
				, ParameterValue(nameof(id), id)
			);

	}
}
