/*
 * Maps the clinical report setting endpoints onto a typed CRUD service, built on the HttpClient
 * that the injected ApiHttpClient supplies to BaseApiClient. Each method is a single call to
 * BaseGet, BasePut, BasePost or BaseDelete, with a route segment and ParameterValue-built named
 * values. It returns that Task without awaiting it. Reads target the "selections", "list",
 * "listitem", "edit" and "create" routes, while PUT, POST and DELETE all target the empty route.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    /// <summary>
    /// Provides hooks for CRUD operations via the 'ClinicalReportSettingApiController'.
    /// </summary>
    public class ClinicalReportSettingApiClient : BaseApiClient,
                                                   IClinicalReportSettingModelCrudService
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ClinicalReportSettingApiClient"/> API client.
        /// </summary>
        public ClinicalReportSettingApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportSettingSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Summary rows for selection lists; all four paging, filter and ordering values are
            // forwarded, including nulls.
            return BaseGet<ListResultModel<ClinicalReportSettingSummaryModel>>("selections", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportSettingListModel>> List(ClinicalReportSettingFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Picked over the NoFilterModel overload by a ClinicalReportSettingFilterModel
            // argument, which is sent together with range and ordering.
            return BaseGet<ListResultModel<ClinicalReportSettingListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportSettingListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Sends range and ordering only; the NoFilterModel parameter exists just to pick this
            // overload.
            return BaseGet<ListResultModel<ClinicalReportSettingListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportSettingListModel>> ListItem(Guid id, ClinicalReportSettingFilterModel? filter = null)
        {
            // Gets a single setting shaped as a list row, with the filter sent next to the id.
            return BaseGet<EntityListItem<ClinicalReportSettingListModel>>("listitem", ParameterValue(nameof(id), id), ParameterValue("filter", filter));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportSettingListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            // The filter is discarded here, so the request holds the id alone.
            return BaseGet<EntityListItem<ClinicalReportSettingListModel>>("listitem", ParameterValue(nameof(id), id));
        }

        /// <inheritdoc />
        public Task<ClinicalReportSettingEditRetrieveModel> GetEditModel(Guid id)
        {
            // Retrieves the editable form of an existing setting from the "edit" route.
            return BaseGet<ClinicalReportSettingEditRetrieveModel>("edit", ParameterValue(nameof(id), id));
        }

        /// <inheritdoc />
        /// <remarks>
        /// Always throws an <see cref="Exception"/>.
        /// <br />- Use <see cref="GetEditModel(Guid)"/> instead.
        /// </remarks>
        public Task<ClinicalReportSettingEditRetrieveModel> GetEditModel()
        {
            // This is thrown synchronously because the method is not async, so callers see it
            // before any Task exists and no request goes out.
            throw new Exception($"'{nameof(ClinicalReportSettingApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.ClinicalReportSetting'. Use '.{nameof(GetEditModel)}(Guid)'");
        }

        /// <inheritdoc />
        public Task<ClinicalReportSettingEditRetrieveModel> Update(Guid id, ClinicalReportSettingUpdateModel updateModel)
        {
            // The id travels as a named parameter beside the PUT body, and the response is read as
            // the edit model.
            return BasePut<ClinicalReportSettingUpdateModel, ClinicalReportSettingEditRetrieveModel>("", updateModel, ParameterValue("id", id));
        }

        /// <inheritdoc />
        public Task<ClinicalReportSettingEditRetrieveModel> Update(ClinicalReportSettingUpdateModel updateModel)
        {
            // This PUT carries no id parameter, only the update model body.
            return BasePut<ClinicalReportSettingUpdateModel, ClinicalReportSettingEditRetrieveModel>("", updateModel);
        }

        /// <inheritdoc />
        public Task<ClinicalReportSettingEditRetrieveModel> Insert(ClinicalReportSettingUpdateModel insertModel)
        {
            // Insert uses the update model type too, but POSTs instead of PUTting.
            return BasePost<ClinicalReportSettingUpdateModel, ClinicalReportSettingEditRetrieveModel>("", insertModel);
        }

        /// <inheritdoc />
        public Task<ClinicalReportSettingEditRetrieveModel> CreateEditModel()
        {
            // The server's "create" route, not local code, supplies the new edit model.
            return BaseGet<ClinicalReportSettingEditRetrieveModel>("create");
        }

        /// <inheritdoc />
        public Task Delete(Guid id)
        {
            // DELETE on the empty route, keyed by the id parameter; the Task yields no value.
            return BaseDelete("", ParameterValue("id", id));
        }

    }
}
