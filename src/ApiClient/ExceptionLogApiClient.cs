/*
 * Gives read-only HTTP access to exception log records: each method forwards to the inherited
 * BaseGet with a path segment and named parameter values, returning its task unawaited. No method
 * here sends a PUT, POST or delete request, so this client can list entries, fetch single rows and
 * show one record, but it cannot change any of them. Parameter names reach the request through
 * nameof, and the NoFilterModel overloads leave the filter out. The parameterless Get throws
 * rather than requesting.
 */
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Networking.HttpClients;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class ExceptionLogApiClient :
        BaseApiClient,
        IExceptionLogModelCrudService
    {
        /// <summary>
        /// Passes only the wrapped Client to the base class; no fields are declared here.
        /// </summary>
        public ExceptionLogApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }
        /// <summary>
        /// Selections come back as ExceptionLogSummaryModel items rather than list rows,
        /// keyword-filtered, ranged and ordered; renaming a parameter changes the name it is sent
        /// under.
        /// </summary>
        public Task<ListResultModel<ExceptionLogSummaryModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ExceptionLogSummaryModel>>("selections"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(filter), filter)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The ExceptionLogFilterModel is sent with the range and ordering to "list".
		/// </summary>
		public Task<ListResultModel<ExceptionLogListModel>> List(ExceptionLogFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ExceptionLogListModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(filter), filter)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The filter argument is never sent; only rangeStart, rangeEnd and orderBy reach "list".
		/// </summary>
		public Task<ListResultModel<ExceptionLogListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ExceptionLogListModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		public Task<EntityListItem<ExceptionLogListModel>> ListItem(Guid id, ExceptionLogFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<ExceptionLogListModel>>("listitem"
              , ParameterValue(nameof(id), id)
              , ParameterValue(nameof(filter), filter));
        }

		/// <summary>
		/// Sends only the id, while the overload above also sends its ExceptionLogFilterModel.
		/// </summary>
		public Task<EntityListItem<ExceptionLogListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<ExceptionLogListModel>>("listitem"
              , ParameterValue(nameof(id), id));
        }

		/// <summary>
		/// Display requests return ExceptionLogDisplayModel, a different type from the list rows.
		/// </summary>
		public Task<ExceptionLogDisplayModel> Get(Guid id)
        {
            return BaseGet<ExceptionLogDisplayModel>("display"
              , ParameterValue(nameof(id), id));
        }
        /// <summary>
        /// The method is not async, so the exception surfaces at the call rather than through the
        /// returned task.
        /// </summary>
        public Task<ExceptionLogDisplayModel> Get()
        {
            throw new Exception($"'{nameof(ExceptionLogApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.ExceptionLog'. Use '.Get(Guid)'");
        }
	}
}
