/*
 * Exposes the clinical report alarm endpoints as a typed CRUD service over the HttpClient taken
 * from the injected ApiHttpClient. Each method forwards to a BaseApiClient helper with a route
 * segment and named values built by ParameterValue, and returns the helper's Task without awaiting
 * it. Reads use the "selections", "list", "listitem", "edit" and "create" routes. Writes share the
 * empty route and differ only by HTTP verb.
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
    /// Provides hooks for CRUD operations via the 'ClinicalReportAlarmApiController'.
    /// </summary>
    public class ClinicalReportAlarmApiClient : BaseApiClient,
                                                IClinicalReportAlarmModelCrudService
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ClinicalReportAlarmApiClient"/> API client.
        /// </summary>
        public ClinicalReportAlarmApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportAlarmSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Range bounds, keyword filter and ordering are all forwarded as named parameters,
            // even when they are null.
            return BaseGet<ListResultModel<ClinicalReportAlarmSummaryModel>>("selections", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportAlarmListModel>> List(ClinicalReportAlarmFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // This overload is chosen when the caller passes a ClinicalReportAlarmFilterModel.
            // Unlike the NoFilterModel overload, it sends the filter along with range and
            // ordering.
            return BaseGet<ListResultModel<ClinicalReportAlarmListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportAlarmListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // The NoFilterModel argument only selects this overload and is never sent.
            return BaseGet<ListResultModel<ClinicalReportAlarmListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportAlarmListModel>> ListItem(Guid id, ClinicalReportAlarmFilterModel? filter = null)
        {
            // Returns one entry in list-row form for the id, with the filter sent alongside.
            return BaseGet<EntityListItem<ClinicalReportAlarmListModel>>("listitem", ParameterValue(nameof(id), id), ParameterValue("filter", filter));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportAlarmListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            // Here the filter is ignored and only the id is sent.
            return BaseGet<EntityListItem<ClinicalReportAlarmListModel>>("listitem", ParameterValue(nameof(id), id));
        }

        /// <inheritdoc />
        public Task<ClinicalReportAlarmEditRetrieveModel> GetEditModel(Guid id)
        {
            // Loads the editable form of an existing alarm by id.
            return BaseGet<ClinicalReportAlarmEditRetrieveModel>("edit", ParameterValue(nameof(id), id));
        }

        /// <inheritdoc />
        /// <remarks>
        /// Always throws an <see cref="Exception"/>.
        /// <br />- Use <see cref="GetEditModel(Guid)"/> instead.
        /// </remarks>
        public Task<ClinicalReportAlarmEditRetrieveModel> GetEditModel()
        {
            // The method is not async, so this throws at the call itself rather than inside a
            // returned Task, and no request is made.
            throw new Exception($"'{nameof(ClinicalReportAlarmApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.ClinicalReportAlarm'. Use '.{nameof(GetEditModel)}(Guid)'");
        }

        /// <inheritdoc />
        public Task<ClinicalReportAlarmEditRetrieveModel> Update(Guid id, ClinicalReportAlarmUpdateModel updateModel)
        {
            // PUTs the update model as the body, with the id as a named parameter, and returns the
            // resulting edit model.
            return BasePut<ClinicalReportAlarmUpdateModel, ClinicalReportAlarmEditRetrieveModel>("", updateModel, ParameterValue("id", id));
        }

        /// <inheritdoc />
        public Task<ClinicalReportAlarmEditRetrieveModel> Update(ClinicalReportAlarmUpdateModel updateModel)
        {
            // This PUT sends no id parameter, so only the body describes the target.
            return BasePut<ClinicalReportAlarmUpdateModel, ClinicalReportAlarmEditRetrieveModel>("", updateModel);
        }

        /// <inheritdoc />
        public Task<ClinicalReportAlarmEditRetrieveModel> Insert(ClinicalReportAlarmUpdateModel insertModel)
        {
            // Insert reuses the update model type but POSTs to the same empty route.
            return BasePost<ClinicalReportAlarmUpdateModel, ClinicalReportAlarmEditRetrieveModel>("", insertModel);
        }

        /// <inheritdoc />
        public Task<ClinicalReportAlarmEditRetrieveModel> CreateEditModel()
        {
            // Obtains a new edit model from the server instead of building one locally.
            return BaseGet<ClinicalReportAlarmEditRetrieveModel>("create");
        }

        /// <inheritdoc />
        public Task Delete(Guid id)
        {
            // The returned Task carries no result, only completion.
            return BaseDelete("", ParameterValue("id", id));
        }

    }
}
