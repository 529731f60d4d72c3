/*
 * Lists practice-controller allocations over HTTP through the inherited BaseGet, exposing only
 * "list" and "listitem" requests that both return PracticeControllerAllocationModel. Each call
 * builds named parameters with ParameterValue, whose names come from nameof, and returns the base
 * helper's task unawaited. Overloads taking NoFilterModel drop the filter from the request, so the
 * filter type the caller passes decides whether filtering is sent.
 */
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Networking.HttpClients;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class PracticeControllerAllocationApiClient :
        BaseApiClient,
        IPracticeControllerAllocationModelCrudService
    {
        /// <summary>
        /// Hands the base class only the Client of the injected ApiHttpClient.
        /// </summary>
        public PracticeControllerAllocationApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }
		/// <summary>
		/// Sends range, filter and ordering to "list"; the values go to ParameterValue as given,
		/// nulls included.
		/// </summary>
		public Task<ListResultModel<PracticeControllerAllocationModel>> List(PracticeControllerAllocationFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<PracticeControllerAllocationModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(filter), filter)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The filter is accepted but not sent, so results are limited only by range and ordering.
		/// </summary>
		public Task<ListResultModel<PracticeControllerAllocationModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<PracticeControllerAllocationModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The same model type serves list rows and single items; the filter is sent along with the
		/// id.
		/// </summary>
		public Task<EntityListItem<PracticeControllerAllocationModel>> ListItem(Guid id, PracticeControllerAllocationFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<PracticeControllerAllocationModel>>("listitem"
              , ParameterValue(nameof(id), id)
              , ParameterValue(nameof(filter), filter));
        }

		/// <summary>
		/// Only the id is sent; the NoFilterModel argument is ignored.
		/// </summary>
		public Task<EntityListItem<PracticeControllerAllocationModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<PracticeControllerAllocationModel>>("listitem"
              , ParameterValue(nameof(id), id));
        }
        
	}
}
