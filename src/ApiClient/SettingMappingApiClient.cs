/*
 * Reads and deletes setting mappings over HTTP by passing each call to the inherited base helpers.
 * Each call pairs a relative path ("selections", "list", "listitem", "display" or the empty path)
 * with named values built by ParameterValue. Each working method returns the helper's task as it
 * is. No state is kept here beyond what the constructor gives the base class. The parameterless
 * Get always throws, because the client covers many setting mappings rather than one.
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
    public class SettingMappingApiClient : BaseApiClient, ISettingMappingModelCrudService
    {
        /// <summary>
        /// Reads .Client from the wrapper, so a null httpClient throws a NullReferenceException
        /// here, before any request.
        /// </summary>
        public SettingMappingApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        public Task<ListResultModel<SettingMappingSummaryModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The values are handed over in the order rangeStart, rangeEnd, filter, orderBy. The
            // names come from nameof, so renaming a parameter changes the name given to
            // ParameterValue.
            return BaseGet<ListResultModel<SettingMappingSummaryModel>>("selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<ListResultModel<SettingMappingListModel>> List(
            SettingMappingFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Passes the typed setting-mapping filter together with paging and ordering to the
            // "list" path.
            return BaseGet<ListResultModel<SettingMappingListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<ListResultModel<SettingMappingListModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Uses the same "list" path as the overload above, but never reads filter and builds
            // no value for it. Only the paging bounds and ordering are passed on.
            return BaseGet<ListResultModel<SettingMappingListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<SettingMappingListModel>> ListItem(
            System.Guid id,
            SyriTec.DataViewer.Web.Shared.Models.SettingMappingFilterModel filter = null
        )
        {
            // Looks up one row in list form by id, passing the filter along with it.
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<SettingMappingListModel>>("listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<SettingMappingListModel>> ListItem(
            System.Guid id,
            NoFilterModel filter = null
        )
        {
            // The filter argument is ignored, so only the id goes with the request.
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<SettingMappingListModel>>("listitem",
                ParameterValue(nameof(id), id));
        }

        public Task<SettingMappingDisplayModel> Get(System.Guid id)
        {
            // Fetches the read-only display form of one setting mapping by id.
            return BaseGet<SettingMappingDisplayModel>("display",
            ParameterValue(nameof(id), id));
        }

        public Task<SettingMappingDisplayModel> Get()
        {
            // The method is not async, so the exception reaches the caller at the call itself, not
            // inside a returned task.
            throw new System.Exception("'SettingMappingApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.SettingMapping'. Use '.Get(Guid)'");
        }

        public Task Delete(System.Guid id)
        {
            // Deletes by sending the empty path with only the id value.
            return BaseDelete("",
            ParameterValue(nameof(id), id));
        }
    }

}
