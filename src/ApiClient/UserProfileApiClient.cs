/*
 * Client for the user profile service, where every call goes through BasePost and returns a plain
 * Task. Detail updates send a UserProfileEditRetrieveModel. The avatar calls each send a single
 * named value, either a document id or a colour code. The password reset request sends nothing but
 * the action name.
 */
using System.Net.Http.Json;
using Breezer.Networking.HttpClients;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.ApiClient;

public class UserProfileApiClient : BaseApiClient, IUserProfileWebService
{
    public UserProfileApiClient(ApiHttpClient httpClient) : base(httpClient.Client)
    {
    }

    public virtual string UrlFor_UpdateMyDetails(UserProfileEditRetrieveModel updateParameters, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("UpdateMyDetails", CombineParameters(additionalParameters));
    public Task UpdateMyDetails(UserProfileEditRetrieveModel updateParameters) => BasePost("UpdateMyDetails", updateParameters);


    public virtual string UrlFor_UpdateAvatarImage(Guid newDocumentId, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("UpdateAvatarImage", CombineParameters(additionalParameters, ParameterValue(nameof(newDocumentId), newDocumentId)));
    /// <summary>
    /// The document id is passed to BasePost as a named parameter rather than as a model, under the
    /// same key the URI builder uses.
    /// </summary>
    public Task UpdateAvatarImage(Guid newDocumentId) => BasePost("UpdateAvatarImage", ParameterValue(nameof(newDocumentId), newDocumentId));


    public virtual string UrlFor_SetAvatarColour(string colourCode, params KeyValuePair<string, object>[] additionalParameters) => CreateUri("SetAvatarColour", CombineParameters(additionalParameters, ParameterValue(nameof(colourCode), colourCode)));
    public Task SetAvatarColour(string colourCode) => BasePost("SetAvatarColour", ParameterValue(nameof(colourCode), colourCode));


    public virtual string UrlFor_RequestPasswordReset(params KeyValuePair<string, object>[] additionalParameters) => CreateUri("RequestPasswordReset", CombineParameters(additionalParameters));
    /// <summary>
    /// This takes no arguments, so the request carries only the action name, and nothing here
    /// selects which user it applies to.
    /// </summary>
    public Task RequestPasswordReset() => BasePost("RequestPasswordReset");

}
