/*
 * Covers the full create, read, update and delete cycle for clinical report parameters by passing
 * each call to the inherited base helpers. Each call pairs a relative path with named values from
 * ParameterValue. Reads use "selections", "list", "listitem", "edit" and "create". Writes use the
 * empty path: PUT to update, POST to insert, DELETE to remove. GetEditModel, Update and Insert all
 * hand back the same edit-retrieve model, so an editor can reload or save without switching types.
 * The constructor stores nothing of its own, and the parameterless GetEditModel always throws.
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
    public class ClinicalReportParameterApiClient : BaseApiClient, IClinicalReportParameterModelCrudService
    {
        /// <summary>
        /// Reads .Client from the wrapper, so a null httpClient fails here with a
        /// NullReferenceException.
        /// </summary>
        public ClinicalReportParameterApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }

        public Task<ListResultModel<ClinicalReportParameterSummaryModel>> GetSelections(
            KeywordsFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // The values are handed over in the order rangeStart, rangeEnd, filter, orderBy. The
            // names come from nameof, so renaming a parameter changes the name given to
            // ParameterValue.
            return BaseGet<ListResultModel<ClinicalReportParameterSummaryModel>>("selections",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<ListResultModel<ClinicalReportParameterListModel>> List(
            ClinicalReportParameterFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            return BaseGet<ListResultModel<ClinicalReportParameterListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(filter), filter),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<ListResultModel<ClinicalReportParameterListModel>> List(
            NoFilterModel filter = null,
            OrderInfoModel orderBy = null,
            int? rangeStart = null,
            int? rangeEnd = null
        )
        {
            // Shares the "list" path with the filtered overload but never reads filter. Only
            // paging and ordering values are built.
            return BaseGet<ListResultModel<ClinicalReportParameterListModel>>("list",
                ParameterValue(nameof(rangeStart), rangeStart),
                ParameterValue(nameof(rangeEnd), rangeEnd),
                ParameterValue(nameof(orderBy), orderBy));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<ClinicalReportParameterListModel>> ListItem(
            System.Guid id,
            SyriTec.DataViewer.Web.Shared.Models.ClinicalReportParameterFilterModel filter = null
        )
        {
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<ClinicalReportParameterListModel>>("listitem",
                ParameterValue(nameof(id), id),
                ParameterValue(nameof(filter), filter));
        }

        public Task<Breezer.Web.Shared.Models.EntityListItem<ClinicalReportParameterListModel>> ListItem(
            System.Guid id,
            NoFilterModel filter = null
        )
        {
            // The filter argument is ignored, so the request carries only the id.
            return BaseGet<Breezer.Web.Shared.Models.EntityListItem<ClinicalReportParameterListModel>>("listitem",
                ParameterValue(nameof(id), id));
        }

        public Task<ClinicalReportParameterEditRetrieveModel> GetEditModel(System.Guid id)
        {
            // Fetches an existing record in editable form. CreateEditModel returns the same type
            // for a record that does not exist yet.
            return BaseGet<ClinicalReportParameterEditRetrieveModel>("edit",
            ParameterValue(nameof(id), id));
        }

        public Task<ClinicalReportParameterEditRetrieveModel> GetEditModel()
        {
            // Throws at the call itself rather than inside a task, because the method is not
            // async.
            throw new System.Exception("'ClinicalReportParameterApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Configuration.ClinicalReportParameter'. Use '.GetEditModel(Guid)'");
        }

        public Task<ClinicalReportParameterEditRetrieveModel> Update(
            System.Guid id,
            ClinicalReportParameterUpdateModel updateModel
        )
        {
            // Sends updateModel as the PUT body and gives the id as a separate named value. It
            // returns whatever edit model comes back.
            return BasePut<ClinicalReportParameterUpdateModel, ClinicalReportParameterEditRetrieveModel>("",
                updateModel,
                ParameterValue(nameof(id), id));
        }

        public Task<ClinicalReportParameterEditRetrieveModel> Update(
            ClinicalReportParameterUpdateModel updateModel)
        {
            // Same PUT to the empty path but with no id value at all. Which record is meant
            // therefore rests only on the contents of updateModel.
            return BasePut<ClinicalReportParameterUpdateModel, ClinicalReportParameterEditRetrieveModel>("",
                updateModel);
        }

        public Task<ClinicalReportParameterEditRetrieveModel> Insert(
            SyriTec.DataViewer.Web.Shared.Models.ClinicalReportParameterUpdateModel insertModel
        )
        {
            // Insert sends POST to the same empty path that Update sends PUT to, using the same
            // update model type as the body.
            return BasePost<ClinicalReportParameterUpdateModel, ClinicalReportParameterEditRetrieveModel>("",
                insertModel);
        }

        public Task<ClinicalReportParameterEditRetrieveModel> CreateEditModel()
        {
            // Asks for a blank edit model and sends no parameters. The result is meant to be
            // filled in and passed to Insert.
            return BaseGet<ClinicalReportParameterEditRetrieveModel>("create");
        }

        public Task Delete(System.Guid id)
        {
            // Deletes by sending the empty path with only the id value.
            return BaseDelete("",
            ParameterValue(nameof(id), id));
        }
    }
}
