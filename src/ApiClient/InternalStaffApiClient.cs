/*
 * Calls a remote staff service for UI code, implementing IInternalStaffModelCrudService by turning
 * each interface method into one call to the base class's BaseGet or BaseDelete helper. Each call
 * passes a relative action path ("selections", "list", "listitem", "display", or an empty path for
 * deletion) plus named values built with ParameterValue. The helper's task is returned untouched,
 * so awaiting and errors come from BaseApiClient. The only state is the client handed to the base
 * constructor, so methods can be called in any order.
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
/// Auto-generated Api Client for Breezer imported Interface "IInternalStaffService"
/// </summary>
public class InternalStaffApiClient :
    BaseApiClient,
    IInternalStaffModelCrudService
{
    #region Constructors
    /// <summary>
    /// Unwraps the client held by ApiHttpClient and gives it to BaseApiClient, which every request
    /// below goes through.
    /// </summary>
    public InternalStaffApiClient(ApiHttpClient httpClient)
        : base(httpClient.Client)
    {
    }
    #endregion

    #region ISelectModelService members
    public Task<ListResultModel<InternalStaffSummaryModel>> GetSelections(
        KeywordsFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // Names come from nameof, so renaming a parameter here also renames the value the service
        // receives; optional arguments reach ParameterValue even when they are null.
        return BaseGet<ListResultModel<InternalStaffSummaryModel>>("selections",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }
    #endregion

    #region IListModelService members
    public Task<ListResultModel<InternalStaffModel>> List(
        InternalStaffFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<InternalStaffModel>>("list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }
    public Task<ListResultModel<InternalStaffModel>> List(
        NoFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // The NoFilterModel argument is never forwarded, so this request carries only range and
        // ordering values.
        return BaseGet<ListResultModel<InternalStaffModel>>("list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(orderBy), orderBy));
    }
    #endregion

    #region IListItemService members
    public Task<EntityListItem<InternalStaffModel>> ListItem(Guid id,
        InternalStaffFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<InternalStaffModel>>("listitem",
            ParameterValue(nameof(id), id),
            ParameterValue(nameof(filter), filter));
    }
    public Task<EntityListItem<InternalStaffModel>> ListItem(Guid id,
        NoFilterModel? filter = null)
    {
        // Only the id is sent; the NoFilterModel argument is ignored.
        return BaseGet<EntityListItem<InternalStaffModel>>("listitem",
            ParameterValue(nameof(id), id));
    }
    #endregion

    #region IDetailService members
    public Task<InternalStaffModel> Get(Guid id)
    {
        return BaseGet<InternalStaffModel>("display",
            ParameterValue(nameof(id), id));
    }
    public Task<InternalStaffModel> Get()
    {
        // This method is not async, so the exception is thrown at the call itself rather than when
        // a task is awaited.
        throw new Exception($"'{nameof(InternalStaffApiClient)}' does not relate to a single " +
            $"instance of 'SyriTec.DataViewer.Data.Entities.InternalStaff'. Use '.Get(Guid)'");
    }
    #endregion

    #region IDestroyService members
    public Task Delete(Guid id)
    {
        // The empty path sends deletion to the client's base route, with the row named only by id.
        return BaseDelete("",
            ParameterValue(nameof(id), id));
    }
    #endregion
}
