/*
 * Posts a user's edited details to the remote "UpdateUser" action and can also build that action's
 * URL. The model goes in the body, and no result comes back.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.ApiClient;
using Breezer.Networking.HttpClients;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class UserUpdateApiClient : BaseApiClient, IUserUpdateWebService
    {
        public UserUpdateApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }


        public virtual string UrlFor_UpdateUser(UserEditRetrieveModel parameters, params KeyValuePair<string, object?>[] additionalParameters)
        {
            // The URL holds only the extra parameters, because the edited model travels as the
            // POST body.
            return CreateUri("UpdateUser", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task UpdateUser(UserEditRetrieveModel parameters)
        {
            return BasePost<UserEditRetrieveModel>("UpdateUser", parameters);
        }
    }
}
