/*
 * Calls a remote practice-user service, implementing IPracticeUserModelCrudService by mapping each
 * method onto BaseGet or BaseDelete from BaseApiClient. A method passes a relative action path
 * ("selections", "list", "listitem", "display", or an empty path for deletion) and named values
 * wrapped with ParameterValue, then returns the helper's task directly. The client given to the
 * base constructor is the only state, so calls may come in any order.
 */
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models.Paging;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

/// <summary>
/// Auto-generated Api Client for Breezer imported Interface "IPracticeUserService"
/// </summary>
public class PracticeUserApiClient :
    BaseApiClient,
    IPracticeUserModelCrudService
{
    #region Constructors
    /// <summary>
    /// Passes the Client held by the ApiHttpClient wrapper to BaseApiClient, which performs every
    /// request made by this class.
    /// </summary>
    public PracticeUserApiClient(ApiHttpClient httpClient)
        : base(httpClient.Client)
    {
    }
    #endregion

    #region ISelectModelService members
    public Task<ListResultModel<PracticeUserSummaryModel>> GetSelections(
        KeywordsFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // Parameter names are taken from nameof, so the service sees rangeStart, rangeEnd, filter
        // and orderBy exactly as spelled here.
        return BaseGet<ListResultModel<PracticeUserSummaryModel>>("selections",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }
    #endregion

    #region IListModelService members
    public Task<ListResultModel<PracticeUserModel>> List(
        PracticeUserFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<PracticeUserModel>>("list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }
    public Task<ListResultModel<PracticeUserModel>> List(
        NoFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // Because the filter is a NoFilterModel, it is left out and only range and ordering values
        // are sent.
        return BaseGet<ListResultModel<PracticeUserModel>>("list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(orderBy), orderBy));
    }
    #endregion

    #region IListItemService members
    public Task<EntityListItem<PracticeUserModel>> ListItem(Guid id,
        PracticeUserFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<PracticeUserModel>>("listitem",
            ParameterValue(nameof(id), id),
            ParameterValue(nameof(filter), filter));
    }
    public Task<EntityListItem<PracticeUserModel>> ListItem(Guid id,
        NoFilterModel? filter = null)
    {
        // Sends only the id; the NoFilterModel argument plays no part in the request.
        return BaseGet<EntityListItem<PracticeUserModel>>("listitem",
            ParameterValue(nameof(id), id));
    }
    #endregion

    #region IDetailService members
    public Task<PracticeUserModel> Get(Guid id)
    {
        return BaseGet<PracticeUserModel>("display",
            ParameterValue(nameof(id), id));
    }
    public Task<PracticeUserModel> Get()
    {
        // Get() without an id always throws, synchronously, pointing callers to Get(Guid).
        throw new Exception($"'{nameof(PracticeUserApiClient)}' does not relate to a single " +
            $"instance of 'SyriTec.DataViewer.Data.Entities.PracticeUser'. Use '.Get(Guid)'");
    }
    #endregion

    #region IDestroyService members
    public Task Delete(Guid id)
    {
        // Deletion goes to the base route (empty action path) and names the row only by id.
        return BaseDelete("",
            ParameterValue(nameof(id), id));
    }
    #endregion
}
