/*
 * Gives IPracticeModelCrudService the same client shape as the patient client, with practice
 * models in place of patient models. Every method forwards to an inherited base helper with a
 * fixed string and ParameterValue entries named after its own parameters, and returns that
 * helper's task without awaiting it. The overloads that take NoFilterModel leave their filter out
 * of the request. The parameterless Get and GetEditModel overloads throw, since a practice is only
 * addressed by Guid.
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

public class PracticeApiClient : BaseApiClient, IPracticeModelCrudService
{
    /// <summary>
    /// The constructor keeps nothing itself and hands the wrapped client's Client to BaseApiClient.
    /// </summary>
    public PracticeApiClient(
        ApiHttpClient httpClient)
        : base(httpClient.Client)
    {
    }

    public Task<ListResultModel<PracticeSummaryModel>> GetSelections(
        KeywordsFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // Values go in the order rangeStart, rangeEnd, filter, orderBy, matching the List
        // overloads. Null arguments are passed on as is for ParameterValue to handle.
        return BaseGet<ListResultModel<PracticeSummaryModel>>(
            "selections",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }

    public Task<ListResultModel<PracticeListModel>> List(
        PracticeFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<PracticeListModel>>(
            "list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }

    /// <summary>
    /// The NoFilterModel argument only steers overload choice and is never sent. For example,
    /// List(new NoFilterModel(), null, 0, 20) passes just rangeStart 0, rangeEnd 20 and a null
    /// orderBy.
    /// </summary>
    public Task<ListResultModel<PracticeListModel>> List(
        NoFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<PracticeListModel>>(
            "list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(orderBy), orderBy));
    }

    public Task<EntityListItem<PracticeListModel>> ListItem(
        Guid id,
        PracticeFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<PracticeListModel>>(
            "listitem",
            ParameterValue(nameof(id), id),
            ParameterValue(nameof(filter), filter));
    }

    /// <summary>
    /// The filter is discarded here as well, so the request carries only the id.
    /// </summary>
    public Task<EntityListItem<PracticeListModel>> ListItem(
        Guid id,
        NoFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<PracticeListModel>>(
            "listitem",
            ParameterValue(nameof(id), id));
    }

    public Task<PracticeDisplayModel> Get(Guid id)
    {
        return BaseGet<PracticeDisplayModel>("display", ParameterValue(nameof(id), id));
    }

    /// <summary>
    /// Because the method is not async, this is thrown synchronously at the call rather than
    /// surfacing when a task is awaited.
    /// </summary>
    public Task<PracticeDisplayModel> Get()
    {
        throw new Exception("'PracticeApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Practice'. Use '.Get(Guid)'");
    }

    public Task<PracticeEditRetrieveModel> GetEditModel(Guid id)
    {
        return this.BaseGet<PracticeEditRetrieveModel>("edit", ParameterValue(nameof(id), id));
    }

    public Task<PracticeEditRetrieveModel> GetEditModel()
    {
        throw new Exception("'PracticeApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Practice'. Use '.GetEditModel(Guid)'");
    }

    /// <summary>
    /// The id is sent as a named parameter alongside the body. The next overload omits it and sends
    /// the body alone.
    /// </summary>
    public Task<PracticeEditRetrieveModel> Update(Guid id, PracticeUpdateModel updateModel)
    {
        return this.BasePut<PracticeUpdateModel, PracticeEditRetrieveModel>(string.Empty, updateModel, ParameterValue(nameof(id), id));
    }

    public Task<PracticeEditRetrieveModel> Update(PracticeUpdateModel updateModel)
    {
        return this.BasePut<PracticeUpdateModel, PracticeEditRetrieveModel>(string.Empty, updateModel);
    }

    /// <summary>
    /// Insert shares PracticeUpdateModel with Update but calls BasePost, and hands back the
    /// resulting edit model.
    /// </summary>
    public Task<PracticeEditRetrieveModel> Insert(PracticeUpdateModel insertModel)
    {
        return this.BasePost<PracticeUpdateModel, PracticeEditRetrieveModel>(string.Empty, insertModel);
    }

    /// <summary>
    /// No id or other parameter is passed, in contrast to GetEditModel(Guid).
    /// </summary>
    public Task<PracticeEditRetrieveModel> CreateEditModel()
    {
        return BaseGet<PracticeEditRetrieveModel>("create");
    }

    /// <summary>
    /// The result is a Task with no value, so failure can only appear as an exception from the
    /// task.
    /// </summary>
    public Task Delete(Guid id)
    {
        return this.BaseDelete(string.Empty, ParameterValue(nameof(id), id));
    }
}
