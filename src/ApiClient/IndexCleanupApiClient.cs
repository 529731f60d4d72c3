/*
 * Sends two POST commands to the server for one controller: one deletes every index kept for it,
 * the other enqueues its trend data with a numeric limit. Each command has a UrlFor_ twin that
 * returns the endpoint URL with the same parameters plus any extra pairs, without sending a
 * request. The client keeps no state and imposes no order between the two calls.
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
	public class IndexCleanupApiClient : BaseApiClient, IIndexCleanupWebService
	{
		public IndexCleanupApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
		{
		}

		public virtual string UrlFor_DeleteAllIndexesForController(Guid controller, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("DeleteAllIndexesForController", CombineParameters(additionalParameters
					, ParameterValue(nameof(controller), controller)
				));

		public Task DeleteAllIndexesForController(Guid controller)
			=> BasePost("DeleteAllIndexesForController"
				, ParameterValue(nameof(controller), controller)
			);

		public virtual string UrlFor_EnqueueAllTrendDataForController(Guid controller, Int32 indexHistoryControllerDataLimit, params KeyValuePair<string,object>[] additionalParameters)
			=> CreateUri("EnqueueAllTrendDataForController", CombineParameters(additionalParameters
					, ParameterValue(nameof(controller), controller)
					, ParameterValue(nameof(indexHistoryControllerDataLimit), indexHistoryControllerDataLimit)
				));

		/// <summary>
		/// The limit is passed through unchecked, so zero or negative values reach the server
		/// exactly as given.
		/// </summary>
		public Task EnqueueAllTrendDataForController(Guid controller, Int32 indexHistoryControllerDataLimit)
			=> BasePost("EnqueueAllTrendDataForController"
				, ParameterValue(nameof(controller), controller)
				, ParameterValue(nameof(indexHistoryControllerDataLimit), indexHistoryControllerDataLimit)
			);

	}
}
