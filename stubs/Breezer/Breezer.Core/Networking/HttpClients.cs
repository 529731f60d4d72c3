// Stand-in for the Breezer framework (not served): typed HttpClient wrappers for the API and the UI host.
namespace Breezer.Networking.HttpClients;

/// <summary>
/// The HttpClient for the server API. Registered by Breezer with BaseAddress from configuration
/// <c>Api:BaseAddress</c> and header <see cref="UserHeader"/> from <c>SignIn:Email</c>.
/// </summary>
public class ApiHttpClient
{
    /// <summary>The request header that names the signed-in user to the API.</summary>
    public const string UserHeader = "X-DataViewer-User";

    public ApiHttpClient(HttpClient client)
    {
        Client = client;
    }

    public HttpClient Client { get; }
}

/// <summary>The HttpClient for the UI host's own files; BaseAddress from configuration <c>UIHost:BaseAddress</c>.</summary>
public class UIHostHttpClient
{
    public UIHostHttpClient(HttpClient client)
    {
        Client = client;
    }

    public HttpClient Client { get; }
}
