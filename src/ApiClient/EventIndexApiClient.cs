/*
 * Exposes the event-index service's single POST action, plus a helper that builds that action's
 * URL for callers who need the address rather than the request.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.ApiClient;
using Breezer.Networking.HttpClients;

namespace SyriTec.DataViewer.Web.UI.ApiClient
{
    public class EventIndexApiClient : BaseApiClient, IEventIndexWebService
    {
        public EventIndexApiClient(ApiHttpClient httpClient)
            : base(httpClient.Client)
        {
        }



        public virtual string UrlFor_IndexAllEvents(params KeyValuePair<string, object?>[] additionalParameters)
        {
            // Builds the URL from the action name and the caller's extra parameters only. The
            // combined result is cast back to a KeyValuePair array.
            return CreateUri("IndexAllEvents", (KeyValuePair<string, object?>[])CombineParameters(additionalParameters));
        }

        public Task IndexAllEvents()
        {
            return BasePost("IndexAllEvents");
        }
    }
}
