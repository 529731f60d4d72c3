using Bunit;
using Bunit.TestDoubles;
using Breezer.DependencyInjection;
using Breezer.Networking.HttpClients;
using DataViewerApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Web.Host;

// The tests share the machine's two cores with an in-process server each; run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyriTec.DataViewer.Tests;

/// <summary>
/// The program as the host joins it: the API stand-in in-process, and bUnit with the host's
/// service wiring, signed in as the API's seeded staff admin unless another user is named.
/// </summary>
public sealed class TestApp : IAsyncDisposable
{
    public const string AdminEmail = "admin@syritec.local";

    private TestApp(WebApplication api, BunitContext ui)
    {
        Api = api;
        Ui = ui;
    }

    public WebApplication Api { get; }

    public BunitContext Ui { get; }

    public Store Store => Api.Services.GetRequiredService<Store>();

    public static async Task<TestApp> Start(string email = AdminEmail)
    {
        var api = DataViewerApiApp.Build([], b =>
        {
            b.WebHost.UseTestServer();
            b.Configuration["Seed:Email"] = AdminEmail;
        });
        await api.StartAsync();

        var ui = new BunitContext();
        ui.JSInterop.Mode = JSRuntimeMode.Loose;
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Api:BaseAddress"] = "http://localhost/",
            ["UIHost:BaseAddress"] = "http://localhost/",
            ["SignIn:Email"] = email,
        }).Build();
        ui.Services.AddSingleton<IConfiguration>(configuration);
        DataViewerHost.AddServices(ui.Services, configuration);
        ui.Services.AddHttpClient<ApiHttpClient>().ConfigurePrimaryHttpMessageHandler(() => api.GetTestServer().CreateHandler());
        ui.Services.AddHttpClient<UIHostHttpClient>().ConfigurePrimaryHttpMessageHandler(() => new WwwRoot());
        ui.AddAuthorization().SetAuthorized(email);
        ((IServiceProvider)ui.Services).RunBreezerSetup();
        return new TestApp(api, ui);
    }

    /// <summary>Runs <paramref name="change"/> on the API's store under its lock.</summary>
    public T Seed<T>(Func<Store, T> change)
    {
        lock (Store.Gate)
        {
            return change(Store);
        }
    }

    /// <summary>The UI host's own static files (e.g. the icon list), served from src/wwwroot.</summary>
    private sealed class WwwRoot : HttpMessageHandler
    {
        private static readonly string Root = Path.Combine(AppContext.BaseDirectory, "../../../../../src/wwwroot");

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var file = Path.Combine(Root, request.RequestUri!.AbsolutePath.TrimStart('/'));
            return Task.FromResult(File.Exists(file)
                ? new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new ByteArrayContent(File.ReadAllBytes(file)) }
                : new HttpResponseMessage(System.Net.HttpStatusCode.NotFound));
        }
    }

    public async ValueTask DisposeAsync()
    {
        await Ui.DisposeAsync();
        await Api.DisposeAsync();
    }
}
