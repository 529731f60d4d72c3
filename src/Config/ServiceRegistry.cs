/*
 * Registers the UI's services in the dependency container. Controller context, theme manager, user
 * context provider, palette providers and report navigation service are singletons shared by the
 * whole app. The page-title and default-list-order provider interfaces are registered through the
 * library's AddAllAsScoped helper, and the framework's list-item action helper is swapped for the
 * project's version.
 */
using SyriTec.DataViewer.Web.UI.Providers;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using BlazorPro.BlazorSize;
using Breezer.Common.Avatars;
using Breezer.DependencyInjection;
using Breezer.Generators.MapperGenerator;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Config;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;

namespace SyriTec.DataViewer.Web.UI.Config
{
    public class ServiceRegistry : IServiceRegistry
    {
        public void ConfigureContainer(IServiceCollection services, IConfiguration configuration)
        {
            services.AddMediaQueryService();
            services.AddSingleton<ControllerContext>();
            // Singleton, so every component reading the theme sees the same instance and current
            // value.
            services.AddSingleton<ThemeManager>();
            services.AddSingleton<UserContextModelProvider>();
            // A single SyritecThemePaletteProvider type backs both palette interfaces. Each
            // registration is a separate singleton, so the two may be different instances.
            services.AddSingleton<IColorPaletteProvider, SyritecThemePaletteProvider>();
            services.AddSingleton<IIconPaletteProvider, SyritecThemePaletteProvider>();
            services.AddSingleton<ReportPageNavLinkClickedService>();

            services.AddAllAsScoped(typeof(IModelPageTitleProvider<>));
            services.AddAllAsScoped(typeof(ISyritecDefaultListOrderProvider<>));
            
            // Open generic mapping: a request for AutoListItemActionHelper with four type
            // arguments resolves to SyritecAutoListItemActionHelper with the same arguments, one
            // per scope.
            services.AddScoped(typeof(AutoListItemActionHelper<,,,>), typeof(SyritecAutoListItemActionHelper<,,,>));
        }
    }
}
