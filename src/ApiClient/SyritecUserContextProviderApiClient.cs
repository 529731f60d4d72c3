/*
 * Fetches the current user context from the remote "GetAsync" action. It can also build that
 * action's URL with any extra parameters the caller supplies.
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
    public class SyritecUserContextProviderApiClient : BaseApiClient, ISyritecUserContextProvider
    {
        public SyritecUserContextProviderApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }



        public virtual string UrlFor_GetAsync(params KeyValuePair<string, object?>[] additionalParameters)
        {
            return CreateUri("GetAsync", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task<DataViewerUserContextModel?> GetAsync()
        {
            // The result type is nullable, so callers must handle a null context as well as a
            // filled one.
            return BaseGet<DataViewerUserContextModel?>("GetAsync");
        }
    }
}
