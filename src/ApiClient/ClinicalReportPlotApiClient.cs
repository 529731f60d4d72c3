/*
 * Exposes the clinical report plot endpoints as a read-and-delete service: listing, pick-list
 * summaries, single-item lookup and deletion, with no edit, create, insert or update calls. Every
 * method passes a route segment and ParameterValue-built named values to a BaseApiClient helper.
 * The helpers work over the HttpClient from the injected ApiHttpClient, and each method returns
 * the helper's Task directly.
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
    /// Provides hooks for CRUD operations via the 'ClinicalReportPlotApiController'.
    /// </summary>
    public class ClinicalReportPlotApiClient : BaseApiClient,
                                                IClinicalReportPlotModelCrudService
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ClinicalReportPlotApiClient"/> API client.
        /// </summary>
        public ClinicalReportPlotApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportPlotSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Paging bounds, keyword filter and ordering are all forwarded as named parameters,
            // null or not.
            return BaseGet<ListResultModel<ClinicalReportPlotSummaryModel>>("selections", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportPlotListModel>> List(ClinicalReportPlotFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // Selected by a ClinicalReportPlotFilterModel argument, which is forwarded with the
            // paging and ordering values.
            return BaseGet<ListResultModel<ClinicalReportPlotListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("filter", filter), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<ListResultModel<ClinicalReportPlotListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            // The filter argument only picks this overload and is never sent; range and ordering
            // still are.
            return BaseGet<ListResultModel<ClinicalReportPlotListModel>>("list", ParameterValue("rangeStart", rangeStart), ParameterValue("rangeEnd", rangeEnd), ParameterValue("orderBy", orderBy));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportPlotListModel>> ListItem(Guid id, ClinicalReportPlotFilterModel? filter = null)
        {
            // Looks up one plot as a list row by id, sending the filter with it.
            return BaseGet<EntityListItem<ClinicalReportPlotListModel>>("listitem", ParameterValue(nameof(id), id), ParameterValue("filter", filter));
        }

        /// <inheritdoc />
        public Task<EntityListItem<ClinicalReportPlotListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            // Only the id reaches the endpoint; the NoFilterModel argument is dropped.
            return BaseGet<EntityListItem<ClinicalReportPlotListModel>>("listitem", ParameterValue(nameof(id), id));
        }

        /// <inheritdoc />
        public Task Delete(Guid id)
        {
            // Removal goes to the empty route with DELETE and the id as a named parameter.
            return BaseDelete("", ParameterValue("id", id));
        }

    }
}
