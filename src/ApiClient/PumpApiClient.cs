/*
 * Wraps a remote HTTP API for pump records behind IPumpModelCrudService, sending one request per
 * interface method through the base class's GET, PUT, POST and DELETE helpers. Route segments and
 * parameter names match the other entity clients, so both sides must agree on names such as "id",
 * "filter" and "orderBy". No state lives here except the HTTP client given to the base
 * constructor. Parameterless Get and GetEditModel throw rather than call the server.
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
    public class PumpApiClient
        : BaseApiClient
        , IPumpModelCrudService
    {
        /// <summary>
        /// Hands only the inner Client of ApiHttpClient to BaseApiClient.
        /// </summary>
        public PumpApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }


        /// <summary>
        /// Reads pump summaries for selection lists; all four arguments are sent as named values,
        /// null or not.
        /// </summary>
        public Task<ListResultModel<PumpSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<PumpSummaryModel>>("selections"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("filter", filter)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// Range bounds, pump filter and ordering are sent together to the "list" route.
        /// </summary>
        public Task<ListResultModel<PumpListModel>> List(PumpFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<PumpListModel>>("list"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("filter", filter)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// Used when the caller passes a NoFilterModel; that argument is ignored and no filter
        /// value is sent.
        /// </summary>
        public Task<ListResultModel<PumpListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<PumpListModel>>("list"
                , ParameterValue("rangeStart", rangeStart)
                , ParameterValue("rangeEnd", rangeEnd)
                , ParameterValue("orderBy", orderBy)
                );
        }

        /// <summary>
        /// One pump in list-row form, looked up by id with the pump filter included.
        /// </summary>
        public Task<EntityListItem<PumpListModel>> ListItem(Guid id, PumpFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<PumpListModel>>("listitem"
                , ParameterValue("id", id)
                , ParameterValue("filter", filter)
            );
        }

        /// <summary>
        /// Sends only the id, ignoring the NoFilterModel argument.
        /// </summary>
        public Task<EntityListItem<PumpListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<PumpListModel>>("listitem"
                , ParameterValue("id", id)
                );
        }

        public Task<PumpDisplayModel> Get(Guid id)
        {
            return BaseGet<PumpDisplayModel>("display", ParameterValue("id", id));
        }

        public Task<PumpDisplayModel> Get()
        {
            // Always throws; pumps are read only by id through Get(Guid).
            throw new Exception("'PumpApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Pump'. Use '.Get(Guid)'");
        }

        public Task<PumpEditRetrieveModel> GetEditModel(Guid id)
        {
            return BaseGet<PumpEditRetrieveModel>("edit"
                , ParameterValue("id", id)
                );
        }

        public Task<PumpEditRetrieveModel> GetEditModel()
        {
            throw new Exception("'PumpApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Pump'. Use '.GetEditModel(Guid)'");
        }

        /// <summary>
        /// PUT to the base route with the record id as a named parameter and the update model as
        /// body.
        /// </summary>
        public Task<PumpEditRetrieveModel> Update(Guid id, PumpUpdateModel updateModel)
        {
            return BasePut<PumpUpdateModel, PumpEditRetrieveModel>(""
                , updateModel
                , ParameterValue("id", id)
                );
        }

        /// <summary>
        /// No id parameter is sent, so the target must follow from updateModel alone.
        /// </summary>
        public Task<PumpEditRetrieveModel> Update(PumpUpdateModel updateModel)
        {
            return BasePut<PumpUpdateModel, PumpEditRetrieveModel>(""
                , updateModel
                );
        }

        /// <summary>
        /// POST to the base route, reusing the update model type for new pumps.
        /// </summary>
        public Task<PumpEditRetrieveModel> Insert(PumpUpdateModel insertModel)
        {
            return BasePost<PumpUpdateModel, PumpEditRetrieveModel>(""
                , insertModel
                );
        }

        /// <summary>
        /// Fetches a blank edit model from "create" for a new pump form.
        /// </summary>
        public Task<PumpEditRetrieveModel> CreateEditModel()
        {
            return BaseGet<PumpEditRetrieveModel>("create");
        }

        /// <summary>
        /// Sends a DELETE naming the pump by id; nothing is returned beyond task completion.
        /// </summary>
        public Task Delete(Guid id)
        {
            return BaseDelete(""
                , ParameterValue("id", id)
                );
        }
    }
}
