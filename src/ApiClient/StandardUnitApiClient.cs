/*
 * Calls a remote standard-unit service over HTTP, mapping each method of the CRUD interface onto
 * the base client: GET for selections, lists, single list items and edit models, PUT for updates,
 * POST for inserts and DELETE for removal. One model type is used for edit, update and insert and
 * for what each returns, so a unit loaded for editing can be changed and sent back without
 * conversion. Parameters are built with ParameterValue under fixed names, and each method returns
 * the base client's task directly.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.ApiClient;
using Breezer.Networking.HttpClients;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Services.Crud;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class StandardUnitApiClient : BaseApiClient, IStandardUnitModelCrudService
    {
        /// <summary>
        /// Passes the inner client of the injected wrapper to the base class.
        /// </summary>
        public StandardUnitApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }




        public Task<ListResultModel<StandardUnitModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Sends paging, the keyword filter and ordering to the "selections" action and returns
            // the rows as full unit models.
            return BaseGet<ListResultModel<StandardUnitModel>>("selections", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy) });
        }


        public Task<ListResultModel<StandardUnitListModel>> List(StandardUnitFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // rangeStart and rangeEnd are sent unchanged, so the server decides whether the end is
            // inclusive and what happens when both are null.
            return BaseGet<ListResultModel<StandardUnitListModel>>("list", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy) });
        }

        /// <summary>
        /// This filter model does not apply to this service.
        /// </summary>
        /// <param name="filter">Unused for this service</param>
        /// <param name="orderBy"></param>
        /// <param name="rangeStart"></param>
        /// <param name="rangeEnd"></param>
        /// <returns></returns>
        public Task<ListResultModel<StandardUnitListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Leaves the filter out of the request. The other List overload takes the same
            // optional parameters, so a caller needs a NoFilterModel-typed argument to reach this
            // one.
            return BaseGet<ListResultModel<StandardUnitListModel>>("list", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("orderBy", orderBy) });
        }


        public Task<EntityListItem<StandardUnitListModel>> ListItem(Guid id, StandardUnitFilterModel? filter = null)
        {
            // Fetches one unit by id in list-row form, using the same filter type as the list.
            return BaseGet<EntityListItem<StandardUnitListModel>>("listitem", new KeyValuePair<string, object?>[] { ParameterValue("id", id), ParameterValue("filter", filter) });
        }

        /// <summary>
        /// This filter model does not relate to a standalone value. Use '.ListItem(Guid, StandardUnitFilterModel)'
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public Task<EntityListItem<StandardUnitListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            // Drops the filter and sends only the id.
            return BaseGet<EntityListItem<StandardUnitListModel>>("listitem", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }



        public Task<StandardUnitEditModel> GetEditModel(Guid id)
        {
            return BaseGet<StandardUnitEditModel>("edit", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }

        public Task<StandardUnitEditModel> GetEditModel()
        {
            // Throws at call time rather than inside a task, so the caller sees the exception from
            // the call itself. It is raised for every call.
            throw new Exception("'StandardUnitApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.StandardUnit'. Use '.GetEditModel(Guid)'");
        }





        public Task<StandardUnitEditModel> Update(Guid id, StandardUnitEditModel updateModel)
        {
            // PUTs the model as the body to the empty action path with the id as a parameter. The
            // server's version of the unit comes back.
            return BasePut<StandardUnitEditModel, StandardUnitEditModel>("", updateModel, new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }


        public Task<StandardUnitEditModel> Update(StandardUnitEditModel updateModel)
        {
            // Without the id parameter, the request identifies the unit only through what the
            // model holds.
            return BasePut<StandardUnitEditModel, StandardUnitEditModel>("", updateModel);
        }





        public Task<StandardUnitEditModel> Insert(StandardUnitEditModel insertModel)
        {
            // Creates a unit by POSTing the model to the empty action path. The reply is the
            // stored unit's edit model.
            return BasePost<StandardUnitEditModel, StandardUnitEditModel>("", insertModel);
        }




        public Task<StandardUnitEditModel> CreateEditModel()
        {
            // Asks the "create" action for an edit model without any parameters. The model it
            // returns has the type that Insert accepts.
            return BaseGet<StandardUnitEditModel>("create");
        }




        public Task Delete(Guid id)
        {
            // DELETEs the unit with the given id, and no result is read.
            return BaseDelete("", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }

    }

}
