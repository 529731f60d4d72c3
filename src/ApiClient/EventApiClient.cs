/*
 * Maps the event list and selection calls onto HTTP GET requests by passing them to
 * BaseApiClient.BaseGet with a relative path and named parameters. This client covers only
 * selections, list and list-item calls, with no display, edit, insert, update or delete members.
 * Selections return EventSummaryModel, while list and list-item calls return EventListModel. The
 * client holds no state beyond what the base class keeps from the injected ApiHttpClient.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Services.Crud;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    /// <summary>
    /// Provides services for the Api Client related model <see cref="EventSummaryModel"/> and <see cref="EventListModel"/>
    /// </summary>
    public class EventApiClient :
        BaseApiClient,
        IEventModelCrudService
    {
        ///<inheritdoc/>
        public EventApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        ///<inheritdoc/>
        public Task<ListResultModel<EventSummaryModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Query names follow the argument names through nameof, so keyword filter, ordering
            // and range all travel under the names used in this signature.
            return BaseGet<ListResultModel<EventSummaryModel>>(
                "selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        #region Crud IListModelService / IAutoModelCrudService.

        ///<inheritdoc/>
        public Task<ListResultModel<EventListModel>> List(
            EventFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Sends an EventFilterModel together with paging and ordering to the "list" path.
            return BaseGet<ListResultModel<EventListModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<ListResultModel<EventListModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The NoFilterModel argument is never sent; only the range and ordering go out.
            return BaseGet<ListResultModel<EventListModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<EventListModel>> ListItem(Guid id, EventFilterModel filter = null)
        {
            // Reads one EventListModel entry by id from "listitem", using the same filter type as
            // List.
            return BaseGet<EntityListItem<EventListModel>>(
                "listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<EventListModel>> ListItem(Guid id, NoFilterModel filter = null)
        {
            // The filter is dropped, so the request carries only the id.
            return BaseGet<EntityListItem<EventListModel>>(
                "listitem",
                ParameterValue(nameof(id), id)
            );
        }
        #endregion
    }
}
