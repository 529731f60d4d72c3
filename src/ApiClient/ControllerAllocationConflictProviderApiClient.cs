/*
 * Client that asks the server for allocation conflicts for a controller and a proposed new
 * practice, optionally together with a new patient. Both calls pass the ids as named parameters
 * through BaseGet and return a ControllerAllocationConflictResultModel. The UrlFor_ methods build
 * the same addresses with any extra parameters combined in.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models.Allocation;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ControllerAllocationConflictProviderApiClient : BaseApiClient, IControllerAllocationConflictProvider
{
    public ControllerAllocationConflictProviderApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    /// <summary>
    /// Parameter names come from nameof, so renaming controller, newPractice or newPatient here
    /// changes the keys sent to the server.
    /// </summary>
    public virtual string UrlFor_GetConflictForPatientAssignment(Guid controller, Guid newPractice, Guid newPatient, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetConflictForPatientAssignment", CombineParameters(additionalParameters, ParameterValue(nameof(controller), controller), ParameterValue(nameof(newPractice), newPractice), ParameterValue(nameof(newPatient), newPatient)));
    public Task<ControllerAllocationConflictResultModel> GetConflictForPatientAssignment(Guid controller, Guid newPractice, Guid newPatient) => BaseGet<ControllerAllocationConflictResultModel>("GetConflictForPatientAssignment", ParameterValue(nameof(controller), controller), ParameterValue(nameof(newPractice), newPractice), ParameterValue(nameof(newPatient), newPatient));

    
    public virtual string UrlFor_GetConflictForPracticeAssignment(Guid controller, Guid newPractice, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("GetConflictForPracticeAssignment", CombineParameters(additionalParameters, ParameterValue(nameof(controller), controller), ParameterValue(nameof(newPractice), newPractice)));
    /// <summary>
    /// This is the same request as the patient variant, without the newPatient key.
    /// </summary>
    public Task<ControllerAllocationConflictResultModel> GetConflictForPracticeAssignment(Guid controller, Guid newPractice) => BaseGet<ControllerAllocationConflictResultModel>("GetConflictForPracticeAssignment", ParameterValue(nameof(controller), controller), ParameterValue(nameof(newPractice), newPractice));

}
