/*
 * Wraps a remote HTTP API for data page records behind IDataPageModelCrudService, turning each
 * interface method into one request through the inherited BaseGet, BasePut, BasePost or BaseDelete
 * helpers. Each call names a route segment such as "list", "display" or "edit" and passes its
 * arguments as named values built by ParameterValue, so the server must accept exactly those
 * names. The class keeps no state beyond the HTTP client handed to the base class, so its methods
 * can be called in any order. The two parameterless lookups exist only to meet the interface and
 * throw instead of sending anything.
 */
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

using System.Net.Http;
using System.Threading.Tasks;
using System;

using Breezer.Web.Shared.Models;
using System.Net.Http.Json;
using Microsoft.Extensions.Logging;

using Breezer.Networking.HttpClients;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class DataPageApiClient
        : BaseApiClient
        , IDataPageModelCrudService
    {
        /// <summary>
        /// Only the Client of the injected ApiHttpClient is passed on; the wrapper itself is not
        /// kept.
        /// </summary>
        public DataPageApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }


        /// <summary>
        /// Fetches summary rows for pick lists from the "selections" route, sending the range
        /// bounds, keyword filter and ordering as four named values even when they are null,
        /// leaving ParameterValue to decide how a null appears.
        /// </summary>
        public Task<ListResultModel<DataPageSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<DataPageSummaryModel>>("selections"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("filter", filter)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// Requests list rows; rangeStart and rangeEnd bound the slice of results, and the filter
        /// and ordering travel with them.
        /// </summary>
        public Task<ListResultModel<DataPageListModel>> List(DataPageFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<DataPageListModel>>("list"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("filter", filter)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// Overload picked when the caller holds a NoFilterModel: the filter argument is never
        /// sent, so the request carries only range and ordering.
        /// </summary>
        public Task<ListResultModel<DataPageListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<DataPageListModel>>("list"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// Fetches one record in list-row shape by id, sending the filter along with it.
        /// </summary>
        public Task<EntityListItem<DataPageListModel>> ListItem(Guid id, DataPageFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<DataPageListModel>>("listitem"
                , ParameterValue("id", id)
                , ParameterValue("filter", filter)
            );
        }

        /// <summary>
        /// Same route, but the NoFilterModel argument is dropped and only the id goes out.
        /// </summary>
        public Task<EntityListItem<DataPageListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<DataPageListModel>>("listitem"
                , ParameterValue("id", id)
                );
        }

        public Task<DataPageDisplayModel> Get(Guid id)
        {
            return BaseGet<DataPageDisplayModel>("display", ParameterValue("id", id));
        }

        /// <summary>
        /// Always throws, since a data page can only be read by id through Get(Guid).
        /// </summary>
        public Task<DataPageDisplayModel> Get()
        {
            throw new Exception("'DataPageApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPage'. Use '.Get(Guid)'");
        }

        /// <summary>
        /// Loads the form model for an existing record; Update, Insert and CreateEditModel return
        /// this same model type.
        /// </summary>
        public Task<DataPageEditRetrieveModel> GetEditModel(Guid id)
        {
            return BaseGet<DataPageEditRetrieveModel>("edit"
                , ParameterValue("id", id)
                );
        }

        public Task<DataPageEditRetrieveModel> GetEditModel()
        {
            throw new Exception("'DataPageApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPage'. Use '.GetEditModel(Guid)'");
        }

        /// <summary>
        /// Sends the changed values with PUT to the base route, naming the record through an id
        /// parameter rather than in the path.
        /// </summary>
        public Task<DataPageEditRetrieveModel> Update(Guid id, DataPageUpdateModel updateModel)
        {
            return BasePut<DataPageUpdateModel, DataPageEditRetrieveModel>(""
                , updateModel
                , ParameterValue("id", id)
                );
        }

        /// <summary>
        /// Sends no id parameter, so which record is changed must follow from updateModel itself.
        /// </summary>
        public Task<DataPageEditRetrieveModel> Update(DataPageUpdateModel updateModel)
        {
            return BasePut<DataPageUpdateModel, DataPageEditRetrieveModel>(""
                , updateModel
                );
        }

        /// <summary>
        /// Creation uses POST to the same base route and reuses the update model type as its body.
        /// </summary>
        public Task<DataPageEditRetrieveModel> Insert(DataPageUpdateModel insertModel)
        {
            return BasePost<DataPageUpdateModel, DataPageEditRetrieveModel>(""
                , insertModel
                );
        }

        /// <summary>
        /// Asks the "create" route for a blank edit model, to be filled in before calling Insert.
        /// </summary>
        public Task<DataPageEditRetrieveModel> CreateEditModel()
        {
            return BaseGet<DataPageEditRetrieveModel>("create");
        }

        /// <summary>
        /// DELETE on the base route with the id as a named parameter; the task carries no result
        /// value.
        /// </summary>
        public Task Delete(Guid id)
        {
            return BaseDelete(""
                , ParameterValue("id", id)
                );
        }
    }
}
