/*
 * Reads and deletes alarm mappings over HTTP by passing each call to the inherited base helpers.
 * Each call pairs a relative path ("selections", "list", "listitem", "display" or the empty path)
 * with named values built by ParameterValue. Each working method returns the helper's task as it
 * is, so awaiting and result handling follow BaseGet and BaseDelete. No state is kept here beyond
 * what the constructor hands to the base class, and the calls need no set order. The parameterless
 * Get always throws, because the client covers many alarm mappings rather than one.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class AlarmMappingApiClient : BaseApiClient, IAlarmMappingModelCrudService
    {
        /// <summary>
        /// Reads .Client from the wrapper, so a null httpClient fails right here with a
        /// NullReferenceException, before any request exists.
        /// </summary>
        public AlarmMappingApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        public Task<ListResultModel<AlarmMappingSummaryModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The values are handed over in the order rangeStart, rangeEnd, filter, orderBy. The
            // names come from nameof, so renaming a parameter changes the name given to
            // ParameterValue.
            return BaseGet<ListResultModel<AlarmMappingSummaryModel>>("selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<ListResultModel<AlarmMappingListModel>> List(
            AlarmMappingFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            return BaseGet<ListResultModel<AlarmMappingListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        /// <summary>
        /// Uses the same "list" path as the overload above, but never reads filter and builds no
        /// value for it. Only the paging bounds and ordering are passed on.
        /// </summary>
        public Task<ListResultModel<AlarmMappingListModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            return BaseGet<ListResultModel<AlarmMappingListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<AlarmMappingListModel>> ListItem(
            System.Guid id,
            SyriTec.DataViewer.Web.Shared.Models.AlarmMappingFilterModel filter = null
        )
        {
            // Looks up a single row in list form by id, passing the filter along with it.
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<AlarmMappingListModel>>("listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<AlarmMappingListModel>> ListItem(
            System.Guid id,
            NoFilterModel filter = null
        )
        {
            // The filter argument is ignored, so only the id goes with the request.
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<AlarmMappingListModel>>("listitem",
                ParameterValue(nameof(id), id));
        }

        public Task<AlarmMappingDisplayModel> Get(System.Guid id)
        {
            return BaseGet<AlarmMappingDisplayModel>("display",
            ParameterValue(nameof(id), id));
        }

        public Task<AlarmMappingDisplayModel> Get()
        {
            // The method is not async, so this exception reaches the caller at the call itself. It
            // never arrives inside a returned task.
            throw new System.Exception("'AlarmMappingApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.AlarmMapping'. Use '.Get(Guid)'");
        }

        public Task Delete(System.Guid id)
        {
            // Deletes by sending the empty path with only the id value.
            return BaseDelete("",
            ParameterValue(nameof(id), id));
        }
    }

}
