/*
 * Serves the patient list, lookup, edit and delete operations of IPatientModelCrudService through
 * the inherited BaseGet, BasePut, BasePost and BaseDelete helpers. Those helpers run over the
 * HttpClient taken from the injected ApiHttpClient. Each method passes a fixed string
 * ("selections", "list", "listitem", "display", "edit", "create" or an empty string) along with
 * values wrapped by ParameterValue. It then returns the helper's task unchanged. The parameterless
 * Get and GetEditModel overloads throw instead of sending anything, because a patient is only
 * reached through its Guid.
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

public class PatientApiClient : BaseApiClient, IPatientModelCrudService
{
    /// <summary>
    /// The base class receives only the Client property of the wrapper, and the wrapper itself is
    /// not kept here.
    /// </summary>
    public PatientApiClient(
        ApiHttpClient httpClient)
        : base(httpClient.Client)
    {
    }

    public Task<ListResultModel<PatientSummaryModel>> GetSelections(
        KeywordsFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        // Each name comes from nameof, so renaming a C# parameter also renames the value sent.
        // Null ranges, filter or ordering are still handed to ParameterValue, which decides how an
        // absent value is treated.
        return BaseGet<ListResultModel<PatientSummaryModel>>(
            "selections",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }

    public Task<ListResultModel<PatientListModel>> List(
        PatientFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<PatientListModel>>(
            "list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(filter), filter),
            ParameterValue(nameof(orderBy), orderBy));
    }

    /// <summary>
    /// The compiler picks this overload when the filter argument is typed NoFilterModel. The filter
    /// value is dropped and only the range and ordering are passed, so any NoFilterModel given has
    /// no effect.
    /// </summary>
    public Task<ListResultModel<PatientListModel>> List(
        NoFilterModel? filter = null,
        OrderInfoModel? orderBy = null,
        int? rangeStart = null,
        int? rangeEnd = null)
    {
        return BaseGet<ListResultModel<PatientListModel>>(
            "list",
            ParameterValue(nameof(rangeStart), rangeStart),
            ParameterValue(nameof(rangeEnd), rangeEnd),
            ParameterValue(nameof(orderBy), orderBy));
    }

    public Task<EntityListItem<PatientListModel>> ListItem(
        Guid id,
        PatientFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<PatientListModel>>(
            "listitem",
            ParameterValue(nameof(id), id),
            ParameterValue(nameof(filter), filter));
    }

    /// <summary>
    /// Like the NoFilterModel List overload, this ignores filter and passes only the id.
    /// </summary>
    public Task<EntityListItem<PatientListModel>> ListItem(
        Guid id,
        NoFilterModel? filter = null)
    {
        return BaseGet<EntityListItem<PatientListModel>>(
            "listitem",
            ParameterValue(nameof(id), id));
    }

    public Task<PatientDisplayModel> Get(Guid id)
    {
        return BaseGet<PatientDisplayModel>("display", ParameterValue(nameof(id), id));
    }

    /// <summary>
    /// The method is not async, so the exception is raised at the call itself, before any task
    /// exists, and nothing is sent.
    /// </summary>
    public Task<PatientDisplayModel> Get()
    {
        throw new Exception("'PatientApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Patient'. Use '.Get(Guid)'");
    }

    public Task<PatientEditRetrieveModel> GetEditModel(Guid id)
    {
        return this.BaseGet<PatientEditRetrieveModel>("edit", ParameterValue(nameof(id), id));
    }

    public Task<PatientEditRetrieveModel> GetEditModel()
    {
        throw new Exception("'PatientApiClient' does not relate to a single instance of 'SyriTec.DataViewer.Data.Entities.Patient'. Use '.GetEditModel(Guid)'");
    }

    /// <summary>
    /// The id goes as a named parameter next to the body. The overload below sends the same body
    /// with no id value.
    /// </summary>
    public Task<PatientEditRetrieveModel> Update(Guid id, PatientUpdateModel updateModel)
    {
        return this.BasePut<PatientUpdateModel, PatientEditRetrieveModel>(string.Empty, updateModel, ParameterValue(nameof(id), id));
    }

    public Task<PatientEditRetrieveModel> Update(PatientUpdateModel updateModel)
    {
        return this.BasePut<PatientUpdateModel, PatientEditRetrieveModel>(string.Empty, updateModel);
    }

    /// <summary>
    /// Uses the same PatientUpdateModel type as Update, but goes through the POST helper and
    /// returns the edit model it yields.
    /// </summary>
    public Task<PatientEditRetrieveModel> Insert(PatientUpdateModel insertModel)
    {
        return this.BasePost<PatientUpdateModel, PatientEditRetrieveModel>(string.Empty, insertModel);
    }

    /// <summary>
    /// Unlike GetEditModel, this takes no id and passes no parameters at all.
    /// </summary>
    public Task<PatientEditRetrieveModel> CreateEditModel()
    {
        return BaseGet<PatientEditRetrieveModel>("create");
    }

    /// <summary>
    /// Returns a bare Task, so success shows only as the task completing without an exception.
    /// </summary>
    public Task Delete(Guid id)
    {
        return this.BaseDelete(string.Empty, ParameterValue(nameof(id), id));
    }
}
