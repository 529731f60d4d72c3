// Stand-in for the Breezer framework (not served): library registrations for the HTTP clients and the API clients.
using Breezer.AssemblyProbing;
using Breezer.DependencyInjection;
using Breezer.Networking.HttpClients;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.ApiClient;

/// <summary>
/// <see cref="ApiHttpClient"/> and <see cref="UIHostHttpClient"/> as typed HttpClients configured from
/// settings; every concrete probed <see cref="BaseApiClient"/> subclass scoped as itself and as each
/// interface it implements (the same instance per scope).
/// </summary>
internal sealed class ApiClientServiceRegistry : IServiceRegistry
{
    public void ConfigureContainer(IServiceCollection services, IConfiguration configuration)
    {
        services.AddHttpClient<ApiHttpClient>(client =>
        {
            SetBaseAddress(client, configuration["Api:BaseAddress"]);
            var email = configuration["SignIn:Email"];
            if (!string.IsNullOrEmpty(email))
            {
                client.DefaultRequestHeaders.Add(ApiHttpClient.UserHeader, email);
            }
        });
        services.AddHttpClient<UIHostHttpClient>(client => SetBaseAddress(client, configuration["UIHost:BaseAddress"]));

        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (type is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false } && typeof(BaseApiClient).IsAssignableFrom(type))
            {
                services.AddScoped(type);
                foreach (var contract in type.GetInterfaces())
                {
                    services.AddScoped(contract, sp => sp.GetRequiredService(type));
                }
            }
        }
    }

    // A trailing slash keeps a base path (http://host/sub/) when relative routes are combined with it.
    private static void SetBaseAddress(HttpClient client, string address)
    {
        if (!string.IsNullOrEmpty(address))
        {
            client.BaseAddress = new Uri(address.EndsWith('/') ? address : address + "/");
        }
    }
}
