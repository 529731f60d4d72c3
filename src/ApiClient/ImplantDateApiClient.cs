/*
 * Fetches an ImplantDateInfoModel from the server either by controller id or by patient id,
 * through two GET endpoints on the BaseApiClient helpers. Each lookup has a matching UrlFor_
 * method that builds the same endpoint's URL string, with any extra parameters the caller adds,
 * instead of sending the request. The parameter names come from nameof, so renaming an argument
 * changes the query key the server sees.
 */
using Breezer.Networking.HttpClients;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using Breezer.Web.ApiClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Common.Database.Enums;
using Breezer.Networking.Models.QueryModels;
using Breezer.Networking.Models;
using SyriTec.DataViewer.Common;
using SyriTec.DataViewer.Common.Services.Implementations;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
	public class ImplantDateApiClient : BaseApiClient, IImplantDateWebService
	{
		public ImplantDateApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
		{
		}

		public virtual string UrlFor_GetImplantDateForController(Guid controller, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("GetImplantDateForController", CombineParameters(additionalParameters
					, ParameterValue(nameof(controller), controller)
				));

		/// <summary>
		/// Uses the same parameter as the URL builder above, so a built link and this call reach
		/// the endpoint with identical keys.
		/// </summary>
		public Task<ImplantDateInfoModel> GetImplantDateForController(Guid controller)
			=> BaseGet<ImplantDateInfoModel>("GetImplantDateForController"
				, ParameterValue(nameof(controller), controller)
			);

		public virtual string UrlFor_GetImplantDateForPatient(Guid patient, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("GetImplantDateForPatient", CombineParameters(additionalParameters
					, ParameterValue(nameof(patient), patient)
				));

		public Task<ImplantDateInfoModel> GetImplantDateForPatient(Guid patient)
			=> BaseGet<ImplantDateInfoModel>("GetImplantDateForPatient"
				, ParameterValue(nameof(patient), patient)
			);

	}
}
