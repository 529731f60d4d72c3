using Breezer.DependencyInjection;
using Breezer.Web.UI.Security;
using SyriTec.DataViewer.Web.Host.Components;

namespace SyriTec.DataViewer.Web.Host;

/// <summary>
/// Joins the UI assembly to a Blazor Web App: the framework's probing start-up over the UI
/// assembly, sign-in, the Interactive Server render mode and the routes.
/// </summary>
public static class DataViewerHost
{
    public static readonly System.Reflection.Assembly UIAssembly = typeof(SyriTec.DataViewer.Web.UI.AssemblyRegistry).Assembly;

    /// <summary>The services the UI needs; tests call this too.</summary>
    public static void AddServices(IServiceCollection services, IConfiguration configuration)
    {
        services.AddBreezerSignIn(configuration);
        services.AddBreezer(configuration, UIAssembly);

        // The UI was written to run in the browser, one app per user. Here each circuit is that
        // app, so the UI's app-wide singletons (user context, theme, controller context) live per
        // circuit.
        for (var i = 0; i < services.Count; i++)
        {
            var d = services[i];
            if (d.Lifetime == ServiceLifetime.Singleton && !d.IsKeyedService && d.ServiceType.Assembly == UIAssembly)
            {
                services[i] = d.ImplementationFactory is { } factory
                    ? new ServiceDescriptor(d.ServiceType, factory, ServiceLifetime.Scoped)
                    : new ServiceDescriptor(d.ServiceType, d.ImplementationType!, ServiceLifetime.Scoped);
            }
        }
    }

    public static WebApplication Build(string[] args, Action<WebApplicationBuilder>? configure = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.WebHost.UseStaticWebAssets();
        // Singletons of the UI (the user-context cache) hold scoped API clients.
        builder.Host.UseDefaultServiceProvider(o => { o.ValidateScopes = false; o.ValidateOnBuild = false; });
        configure?.Invoke(builder);
        builder.Services.AddRazorComponents().AddInteractiveServerComponents();
        AddServices(builder.Services, builder.Configuration);

        var app = builder.Build();
        app.Services.RunBreezerSetup();
        app.UseAuthentication();
        app.UseAuthorization();
        app.UseAntiforgery();
        app.MapStaticAssets();
        app.MapBreezerSignIn();
        app.MapRazorComponents<App>()
            .AddInteractiveServerRenderMode()
            .AddAdditionalAssemblies(UIAssembly);
        return app;
    }
}
