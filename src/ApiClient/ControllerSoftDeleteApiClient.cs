/*
 * Calls the server's DeleteController endpoint as a typed client, and can also build that
 * endpoint's URL without sending anything. Both members pass the same two named parameters,
 * controller and queueFunction, to the BaseApiClient helpers, so these argument names are the
 * query keys the server receives.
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
	public class ControllerSoftDeleteApiClient : BaseApiClient, IControllerSoftDeleteWebService
	{
		public ControllerSoftDeleteApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
		{
		}

		/// <summary>
		/// Returns only the URL string and sends nothing; extra caller-supplied pairs are merged
		/// with the two fixed parameters through CombineParameters.
		/// </summary>
		public virtual string UrlFor_DeleteController(Guid controller, Boolean queueFunction, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("DeleteController", CombineParameters(additionalParameters
					, ParameterValue(nameof(controller), controller)
					, ParameterValue(nameof(queueFunction), queueFunction)
				));

		public Task DeleteController(Guid controller, Boolean queueFunction)
			=> BasePost("DeleteController"
				, ParameterValue(nameof(controller), controller)
				, ParameterValue(nameof(queueFunction), queueFunction)
			);

	}
}
