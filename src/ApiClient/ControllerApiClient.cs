/*
 * Gives the UI typed HTTP access to controller records by turning each service call into one
 * request through the inherited BaseGet, BasePut, BasePost or BaseDelete helpers. Every method
 * passes a path segment such as "list", "edit" or an empty string, plus named values built with
 * ParameterValue. It returns the helper's task without awaiting it. Reads and writes share that
 * single pattern, with the verb and path choosing the operation. The parameterless Get and
 * GetEditModel overloads throw instead of sending anything.
 */
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Networking.HttpClients;
using Breezer.Web.Shared.Models.Paging;
using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class ControllerApiClient :
        BaseApiClient,
        IControllerModelCrudService
    {
        /// <summary>
        /// Only the Client property of the injected ApiHttpClient reaches the base class, and this
        /// type declares no fields, so every request goes through that one client.
        /// </summary>
        public ControllerApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
        {
        }
        /// <summary>
        /// Parameter names come from nameof, so renaming rangeStart, rangeEnd, filter or orderBy
        /// here also renames the value sent; selections return ControllerModel items narrowed only
        /// by a keywords filter.
        /// </summary>
        public Task<ListResultModel<ControllerModel>> GetSelections(KeywordsFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ControllerModel>>("selections"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(filter), filter)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// Sends the same four values as GetSelections but to "list", with the controller-specific
		/// filter and ControllerListModel rows in the result.
		/// </summary>
		public Task<ListResultModel<ControllerListModel>> List(ControllerFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ControllerListModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(filter), filter)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The filter argument is accepted but never sent, so only the range and ordering reach
		/// "list".
		/// </summary>
		public Task<ListResultModel<ControllerListModel>> List(NoFilterModel? filter = null, OrderInfoModel? orderBy = null, int? rangeStart = null, int? rangeEnd = null)
        {
            return BaseGet<ListResultModel<ControllerListModel>>("list"
              , ParameterValue(nameof(rangeStart), rangeStart)
              , ParameterValue(nameof(rangeEnd), rangeEnd)
              , ParameterValue(nameof(orderBy), orderBy));
        }

		/// <summary>
		/// The filter is sent alongside the id, while the NoFilterModel overload below sends the id
		/// alone.
		/// </summary>
		public Task<EntityListItem<ControllerListModel>> ListItem(Guid id, ControllerFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<ControllerListModel>>("listitem"
              , ParameterValue(nameof(id), id)
              , ParameterValue(nameof(filter), filter));
        }

		public Task<EntityListItem<ControllerListModel>> ListItem(Guid id, NoFilterModel? filter = null)
        {
            return BaseGet<EntityListItem<ControllerListModel>>("listitem"
              , ParameterValue(nameof(id), id));
        }

		public Task<ControllerModel> Get(Guid id)
        {
            return BaseGet<ControllerModel>("display"
              , ParameterValue(nameof(id), id));
        }
        /// <summary>
        /// The method is not async, so the exception is thrown at the call itself rather than
        /// stored in a returned task.
        /// </summary>
        public Task<ControllerModel> Get()
        {
            throw new Exception($"'{nameof(ControllerApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Controller'. Use '.Get(Guid)'");
        }



        public Task<ControllerEditRetrieveModel> GetEditModel(Guid id)
        {
            return BaseGet<ControllerEditRetrieveModel>("edit"
              , ParameterValue(nameof(id), id));
        }
        /// <summary>
        /// Throws at the call in the same way as Get(), pointing callers to GetEditModel(Guid).
        /// </summary>
        public Task<ControllerEditRetrieveModel> GetEditModel()
        {
            throw new Exception($"'{nameof(ControllerApiClient)}' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Controller'. Use '.GetEditModel(Guid)'");
        }

        

        /// <summary>
        /// Sends updateModel as the PUT body to the empty path with the id as a named parameter,
        /// and expects a ControllerEditRetrieveModel back.
        /// </summary>
        public Task<ControllerEditRetrieveModel> Update(Guid id, ControllerUpdateModel updateModel)
        {
            return BasePut<ControllerUpdateModel, ControllerEditRetrieveModel>("", updateModel
              , ParameterValue(nameof(id), id));
        }
        /// <summary>
        /// Same PUT without an id parameter, so nothing but updateModel identifies the record in
        /// the request.
        /// </summary>
        public Task<ControllerEditRetrieveModel> Update(ControllerUpdateModel updateModel)
        {
            return BasePut<ControllerUpdateModel, ControllerEditRetrieveModel>("", updateModel);
        }



        
        /// <summary>
        /// Reuses ControllerUpdateModel as the POST body to the empty path; only the verb and the
        /// missing id distinguish it from Update.
        /// </summary>
        public Task<ControllerEditRetrieveModel> Insert(ControllerUpdateModel insertModel)
        {
            return BasePost<ControllerUpdateModel, ControllerEditRetrieveModel>("", insertModel);
        }



        /// <summary>
        /// Requests the edit model from "create" with no parameters, unlike GetEditModel, which
        /// needs an id.
        /// </summary>
        public Task<ControllerEditRetrieveModel> CreateEditModel()
        {
            return BaseGet<ControllerEditRetrieveModel>("create");
        }

        
		/// <summary>
		/// Uses the empty path like Update and Insert, with the id as its only parameter; the task
		/// carries no result.
		/// </summary>
		public Task Delete(Guid id)
        {
            return BaseDelete(""
              , ParameterValue(nameof(id), id));
        }    
	}
}
