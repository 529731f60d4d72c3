/*
 * Client for IControllerAllocationWebService. It passes a
 * PracticeControllerAllocationParametersModel to the AllocateControllerToPractice endpoint through
 * the inherited BasePost helper.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class ControllerAllocationApiClient : BaseApiClient, IControllerAllocationWebService
{
    public ControllerAllocationApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    public virtual string UrlFor_AllocateControllerToPractice(PracticeControllerAllocationParametersModel parameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("AllocateControllerToPractice", CombineParameters(additionalParameters));
    /// <summary>
    /// This returns a plain Task, so the call yields no result model and the caller learns only
    /// that the post finished.
    /// </summary>
    public Task AllocateControllerToPractice(PracticeControllerAllocationParametersModel parameters) => BasePost("AllocateControllerToPractice", parameters);

}
