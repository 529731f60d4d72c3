/*
 * Calls a remote data-series service over HTTP, turning each method of the service interface into
 * a request on the inherited base client: GET for selections, lists, single list items and edit
 * models, PUT for updates and DELETE for removal. Each call names an action and passes its
 * arguments as named parameters built with ParameterValue. Each method returns the base client's
 * task without awaiting it, so request errors reach the caller when it awaits. The class keeps no
 * state of its own beyond the client it hands to the base class.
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
    public class DataSeriesApiClient : BaseApiClient, IDataSeriesModelCrudService
    {
        /// <summary>
        /// Hands the injected wrapper's inner Client to the base class, which sends every request
        /// below.
        /// </summary>
        public DataSeriesApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }




        /// <summary>
        /// Returns summary rows from the "selections" action. Null paging, filter and ordering
        /// arguments are still wrapped by ParameterValue and passed on, so what a null means is
        /// left to the base client and the server.
        /// </summary>
        public Task<ListResultModel<DataSeriesSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<DataSeriesSummaryModel>>("selections", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy) });
        }


        public Task<ListResultModel<DataSeriesListModel>> List(DataSeriesFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // For example, List(filter, order, 20, 39) sends rangeStart 20, rangeEnd 39, the
            // filter and orderBy to the "list" action. The values go unchanged, so the server
            // decides whether the end is inclusive.
            return BaseGet<ListResultModel<DataSeriesListModel>>("list", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy) });
        }

        /// <summary>
        /// This filter model does not apply to this service.
        /// </summary>
        /// <param name="filter">Unused for this service</param>
        /// <param name="orderBy"></param>
        /// <param name="rangeStart"></param>
        /// <param name="rangeEnd"></param>
        /// <returns></returns>
        public Task<ListResultModel<DataSeriesListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // The filter argument is never read, so only paging and ordering go out. Both List
            // overloads have only optional parameters, so a caller picks this one by passing a
            // NoFilterModel value or a null cast to that type.
            return BaseGet<ListResultModel<DataSeriesListModel>>("list", new KeyValuePair<string, object?>[] { ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("orderBy", orderBy) });
        }


        public Task<EntityListItem<DataSeriesListModel>> ListItem(Guid id, DataSeriesFilterModel? filter = null)
        {
            // Sends the id together with the filter to the "listitem" action, so one row comes
            // back in the same shape List returns.
            return BaseGet<EntityListItem<DataSeriesListModel>>("listitem", new KeyValuePair<string, object?>[] { ParameterValue("id", id), ParameterValue("filter", filter) });
        }

        /// <summary>
        /// This filter model does not relate to a standalone value. Use '.ListItem(Guid, DataSeriesFilterModel)'
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public Task<EntityListItem<DataSeriesListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            // Makes the same request as the filtered overload but without a filter parameter, and
            // the filter argument is ignored.
            return BaseGet<EntityListItem<DataSeriesListModel>>("listitem", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }



        public Task<DataSeriesEditRetrieveModel> GetEditModel(Guid id)
        {
            return BaseGet<DataSeriesEditRetrieveModel>("edit", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }

        public Task<DataSeriesEditRetrieveModel> GetEditModel()
        {
            // Always throws before any request is made, because records here are reached only by
            // id. The method is not async, so the exception comes from the call itself rather than
            // from a returned task.
            throw new Exception("'DataSeriesApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.DataSeries'. Use '.GetEditModel(Guid)'");
        }





        public Task<DataSeriesEditRetrieveModel> Update(Guid id, DataSeriesUpdateModel updateModel)
        {
            // PUTs the update model as the body to the empty action path, with the id as a
            // parameter, and gets back the record's edit model.
            return BasePut<DataSeriesUpdateModel, DataSeriesEditRetrieveModel>("", updateModel, new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }


        public Task<DataSeriesEditRetrieveModel> Update(DataSeriesUpdateModel updateModel)
        {
            // Sends the same PUT without an id parameter, so the request carries no id apart from
            // whatever the update model holds.
            return BasePut<DataSeriesUpdateModel, DataSeriesEditRetrieveModel>("", updateModel);
        }






        public Task Delete(Guid id)
        {
            // Removes a record by id through DELETE on the empty action path. The task carries no
            // result.
            return BaseDelete("", new KeyValuePair<string, object?>[] { ParameterValue("id", id) });
        }

    }

}
