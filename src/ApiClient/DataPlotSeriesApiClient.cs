/*
 * Maps the data plot series CRUD service interface onto HTTP calls by passing each method to the
 * BaseGet, BasePut, BasePost or BaseDelete helpers of BaseApiClient, together with a relative path
 * and named parameters. The class keeps no state; the only input beyond the arguments is the
 * client taken from ApiHttpClient in the constructor. The list, selections, edit, update, insert
 * and create calls all use DataPlotSeriesModel. Only Get uses a separate type,
 * DataPlotSeriesDisplayModel, so display data and edit data are typed differently for series,
 * which is not the case for plots.
 */
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;
using SyriTec.DataViewer.Web.Shared.Services;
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
    /// Provides services for the Api Client related model <see cref="DataPlotSeriesModel"/>.
    /// </summary>
    public class DataPlotSeriesApiClient :
        BaseApiClient,
        IDataPlotSeriesModelCrudService
    {
        ///<inheritdoc/>
        public DataPlotSeriesApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotSeriesModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Each ParameterValue name comes from nameof of the matching argument, which ties the
            // query names to this signature. With filter left null, ParameterValue still receives
            // "filter" and null, and how that pair is sent is decided there.
            return BaseGet<ListResultModel<DataPlotSeriesModel>>(
                "selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        #region Crud IListModelService / IAutoModelCrudService.

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotSeriesModel>> List(
            DataPlotSeriesFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Carries the series-specific filter model to the "list" path. Paging is passed as
            // rangeStart and rangeEnd, for example 20 and 39 for a second page of twenty items if
            // the range is inclusive.
            return BaseGet<ListResultModel<DataPlotSeriesModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<ListResultModel<DataPlotSeriesModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The unfiltered overload never sends its NoFilterModel argument, so this call differs
            // from the one above only in leaving the filter out.
            return BaseGet<ListResultModel<DataPlotSeriesModel>>(
                "list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<DataPlotSeriesModel>> ListItem(Guid id, DataPlotSeriesFilterModel filter = null)
        {
            // Fetches one entry from the "listitem" path by id, with the same filter that List
            // takes, so the item can be shaped the way it would appear in a filtered list.
            return BaseGet<EntityListItem<DataPlotSeriesModel>>(
                "listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter)
            );
        }

        ///<inheritdoc/>
        public Task<EntityListItem<DataPlotSeriesModel>> ListItem(Guid id, NoFilterModel filter = null)
        {
            // The filter argument is accepted and then dropped, and only the id is sent.
            return BaseGet<EntityListItem<DataPlotSeriesModel>>(
                "listitem",
                ParameterValue(nameof(id), id)
            );
        }
        #endregion

        #region Crud IDisplayModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotSeriesDisplayModel> Get(Guid id)
        {
            // Reads from the "display" path into the display model, which is not the type that
            // GetEditModel reads from "edit".
            return BaseGet<DataPlotSeriesDisplayModel>(
                "display",
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotSeriesDisplayModel> Get()
        {
            // Throws synchronously because the method is not async. An interface caller that picks
            // the parameterless overload fails at once and is pointed by the message to Get(Guid).
            throw new Exception($"'{nameof(DataPlotSeriesApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPlotSeries'. Use '.{nameof(Get)}({nameof(Guid)})'");
        }
        #endregion

        #region Crud IEditModelCreateRetrieveServiceBase / IEditModelRetrieveService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> GetEditModel(Guid id)
        {
            // The edit model and the list model are the same type here, so a change to
            // DataPlotSeriesModel affects list results and edit forms together.
            return BaseGet<DataPlotSeriesModel>(
                "edit",
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> GetEditModel()
        {
            throw new Exception($"'{nameof(DataPlotSeriesApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.DataPlotSeries'. Use '.{nameof(GetEditModel)}({nameof(Guid)})'");
        }
        #endregion

        #region Crud IUpdateModelService / IAutoModelCrudService 
        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> Update(Guid id, DataPlotSeriesUpdateModel updateModel)
        {
            // Sends updateModel with PUT to the empty path, adds the id as a named parameter, and
            // reads the reply back as DataPlotSeriesModel.
            return BasePut<DataPlotSeriesUpdateModel, DataPlotSeriesModel>(
                "",
                updateModel,
                ParameterValue("id", id)
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> Update(DataPlotSeriesUpdateModel updateModel)
        {
            // This overload sends the body without any id parameter.
            return BasePut<DataPlotSeriesUpdateModel, DataPlotSeriesModel>(
                "",
                updateModel
            );
        }
        #endregion

        #region Crud IInsertModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> Insert(DataPlotSeriesUpdateModel insertModel)
        {
            // Uses POST on the same empty path with the update model as the insert body.
            return BasePost<DataPlotSeriesUpdateModel, DataPlotSeriesModel>(
                "",
                insertModel
            );
        }

        ///<inheritdoc/>
        public Task<DataPlotSeriesModel> CreateEditModel()
        {
            // Reads a new edit model from "create" with no parameters, in the same type that
            // Insert returns.
            return BaseGet<DataPlotSeriesModel>("create");
        }
        #endregion

        #region Crud IDeleteModelService / IAutoModelCrudService
        ///<inheritdoc/>
        public Task Delete(Guid id)
        {
            // The id is the only request parameter, and callers receive no result value.
            return BaseDelete(
                    "",
                    ParameterValue("id", id)
            );
        }
        #endregion
    }
}
