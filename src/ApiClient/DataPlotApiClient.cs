/*
 * Maps the data plot CRUD service interface onto HTTP calls by handing each method to the BaseGet,
 * BasePut, BasePost or BaseDelete helpers of BaseApiClient, together with a relative path such as
 * "selections", "list", "display" or "edit" and a set of named parameters. The class holds no
 * state of its own: the constructor takes the Client from the injected ApiHttpClient and passes it
 * to the base class. The list and list-item calls each come in two overloads. One takes a
 * DataPlotFilterModel and sends it; the other takes a NoFilterModel and leaves it out. The
 * parameterless Get and GetEditModel throw instead of calling the server.
 */
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Services.Crud;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    /// <summary>
    /// Provides services for the Api Client related model <see cref="DataPlotSummaryModel"/>
    /// </summary>
    public class DataPlotApiClient :
        BaseApiClient,
        IDataPlotModelCrudService
    {
        ///<inheritdoc/>
        public DataPlotApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotSummaryModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The query names come from nameof, so renaming rangeStart, rangeEnd, filter or
            // orderBy in this signature also renames what goes on the wire. For example,
            // rangeStart 0 and rangeEnd 19 are sent under the names rangeStart and rangeEnd with
            // those values. ParameterValue is still called when an argument keeps its null
            // default, so how an omitted value is encoded is decided there.
            return BaseGet<ListResultModel<DataPlotSummaryModel>>(
                "selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        #region Crud IListModelService / IAutoModelCrudService.

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotModel>> List(
            DataPlotFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Uses the same parameter set as GetSelections, but against the "list" path and with
            // the plot-specific filter model in place of the keyword filter.
            return BaseGet<ListResultModel<DataPlotModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The NoFilterModel argument exists only to match the interface overload and is never
            // added to the request, so only paging and ordering reach the server.
            return BaseGet<ListResultModel<DataPlotModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<DataPlotModel>> ListItem(Guid id, DataPlotFilterModel filter = null)
        {
            return BaseGet<EntityListItem<DataPlotModel>>(
                "listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<DataPlotModel>> ListItem(Guid id, NoFilterModel filter = null)
        {
            // As in the unfiltered List, the filter argument is dropped and only the id is sent.
            return BaseGet<EntityListItem<DataPlotModel>>(
                "listitem",
                ParameterValue(nameof(id), id)
            );
        }
        #endregion

        #region Crud IDisplayModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotModel> Get(Guid id)
        {
            // Here the id is named with the literal "id" instead of nameof, so renaming the method
            // parameter would not change the wire name.
            return BaseGet<DataPlotModel>(
                "display",
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotModel> Get()
        {
            // The method is not async, so this exception is thrown during the call itself and is
            // not stored in a returned Task. Callers see it before any await runs.
            throw new Exception($"'{nameof(DataPlotApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPlot'. Use '.{nameof(Get)}({nameof(Guid)})'");
        }
        #endregion

        #region Crud IEditModelCreateRetrieveServiceBase / IEditModelRetrieveService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> GetEditModel(Guid id)
        {
            return BaseGet<DataPlotEditRetrieveModel>(
                "edit",
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> GetEditModel()
        {
            throw new Exception($"'{nameof(DataPlotApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPlot'. Use '.{nameof(GetEditModel)}({nameof(Guid)})'");
        }
        #endregion

        #region Crud IUpdateModelService / IAutoModelCrudService 
        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> Update(Guid id, DataPlotUpdateModel updateModel)
        {
            // Sends the update body with PUT to the empty relative path and adds the id as a named
            // parameter. The reply is read as the same edit model type that GetEditModel returns.
            return BasePut<DataPlotUpdateModel, DataPlotEditRetrieveModel>(
                "",
                updateModel,
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> Update(DataPlotUpdateModel updateModel)
        {
            // Unlike the overload above, this one adds no id parameter and sends only the body.
            return BasePut<DataPlotUpdateModel, DataPlotEditRetrieveModel>(
                "",
                updateModel
            );
        }
        #endregion

        #region Crud IInsertModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> Insert(DataPlotUpdateModel insertModel)
        {
            // Posts to the same empty path that Update uses, with the update model as the insert
            // body.
            return BasePost<DataPlotUpdateModel, DataPlotEditRetrieveModel>(
                "",
                insertModel
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotEditRetrieveModel> CreateEditModel()
        {
            // Sends no parameters at all. The returned type is the one Insert and Update also
            // return.
            return BaseGet<DataPlotEditRetrieveModel>("create");
        }
        #endregion

        #region Crud IDeleteModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task Delete(Guid id)
        {
            // Returns a non-generic Task, so callers get completion or failure but no result
            // value.
            return BaseDelete(
                    "",
                    ParameterValue("id", id)
            );
        }
        #endregion
    }
}
