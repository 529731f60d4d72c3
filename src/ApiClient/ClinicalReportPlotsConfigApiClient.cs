/*
 * Client for the clinical report plot configuration service. A plot is fetched for editing by id
 * through BaseGet. The same ClinicalReportPlotEditRetrieveModel type is passed to BasePost for
 * either the insert or the update endpoint. Insert and update return a plain Task, so no result is
 * read back beyond completion.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ClinicalReportPlotsConfigApiClient : BaseApiClient, IClinicalReportPlotsConfigWebService
{
    public ClinicalReportPlotsConfigApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// The id is added under the key id, matching the named parameter GetPlotForEdit sends.
    /// </summary>
    public virtual string UrlFor_GetPlotForEdit(Guid id, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetPlotForEdit", CombineParameters(additionalParameters, ParameterValue(nameof(id), id)));
    public Task<ClinicalReportPlotEditRetrieveModel> GetPlotForEdit(Guid id) => BaseGet<ClinicalReportPlotEditRetrieveModel>("GetPlotForEdit", ParameterValue(nameof(id), id));


    public virtual string UrlFor_InsertClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("InsertClinicalReportPlot", CombineParameters(additionalParameters));
    /// <summary>
    /// This uses the non-generic BasePost, so the caller gets no response model, only completion of
    /// the task. Update below works the same way.
    /// </summary>
    public Task InsertClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters) => BasePost("InsertClinicalReportPlot", parameters);


    public virtual string UrlFor_UpdateClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("UpdateClinicalReportPlot", CombineParameters(additionalParameters));
    public Task UpdateClinicalReportPlot(ClinicalReportPlotEditRetrieveModel parameters) => BasePost("UpdateClinicalReportPlot", parameters);

}
