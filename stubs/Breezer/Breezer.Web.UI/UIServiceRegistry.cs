// Stand-in for Breezer.Web.UI (not served here): the library's registrations and its start-up action.
using Breezer.Config;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.Config;
using Breezer.Web.UI.AutoPages.ListPage.Services;
using Breezer.Web.UI.Components.Avatars;
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using Breezer.Web.UI.Components.Forms.Config;
using Breezer.Web.UI.Config;
using Breezer.Web.UI.Security;
using Breezer.Web.UI.Services;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.Services.Documents;
using Breezer.Web.UI.Utilities;
using Breezer.Web.UI.WindowUtilities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Breezer.Web.UI;

/// <summary>
/// Runs before the application's registries, so an application registration of the same service wins
/// (e.g. its own <c>AutoListItemActionHelper&lt;,,,&gt;</c>).
/// </summary>
public class UIServiceRegistry : IServiceRegistry
{
    public void ConfigureContainer(IServiceCollection services, IConfiguration configuration)
    {
        services.AddBlazoredModal();
        services.AddSingleton<UIGlobalConfig>();
        services.AddSingleton(typeof(ListPageConfig<>));
        services.AddSingleton<PropertyComponentMetadataProvider>();
        services.AddSingleton(typeof(IListItemPropertyProvider<>), typeof(ListItemPropertyProvider<>));
        services.AddScoped(typeof(IModelPageTitleProvider<>), typeof(DefaultModelPageTitleProvider<>));
        services.AddSingleton<UserAvatarCache>();
        services.AddScoped<AutoPageModalService>();
        services.AddScoped<MessageBoxService>();
        services.AddScoped<IConfirmationPromptService, ConfirmationPromptService>();
        services.AddScoped<DownloadHelper>();
        services.AddScoped<WindowSizeService>();
        services.AddScoped<IBreezerSignoutManager, BreezerSignoutManager>();
        services.AddScoped<IAccessTicketService, AccessTicketService>();
        services.AddTransient<ISetupAction, UISetup>();

        services.AddScoped(typeof(AutoListActionHelper<,,>));
        services.AddScoped(typeof(AutoListItemActionHelper<,,>));
        services.AddScoped(typeof(AutoListItemActionHelper<,,,>));
        services.AddScoped(typeof(AutoDisplayActionHelper<,,>));
        services.AddScoped(typeof(AutoUpdateActionHelper<,,>));
        services.AddScoped(typeof(AutoInsertActionHelper<,,>));

        services.AddTransient(typeof(PageableListDataSource<,>));
        services.AddTransient(typeof(DisplayDataSource<>));
        foreach (var dataSource in UITypeResolver.ConcreteSubclasses(typeof(DataSource)))
            services.TryAddTransient(dataSource);

        // The most derived probed class per closed base (e.g. PatientPageNavigator over BasePatientPageNavigator).
        foreach (var (service, implementation) in UITypeResolver.MostDerivedImplementations(typeof(ActionProvider<>)))
            services.AddTransient(service, implementation);
        foreach (var (service, implementation) in UITypeResolver.MostDerivedImplementations(typeof(IAutoPageNavigator<>)))
            services.AddScoped(service, implementation);
    }
}

/// <summary>Runs every probed AutoPageConfig (Initialise) and FormComponentConfig (Initialize) once at start-up.</summary>
public class UISetup : ISetupAction
{
    private static readonly object Done = new();
    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> Configured = new();

    [Inject]
    public IServiceProvider Services { get; init; }

    public void Initialize()
    {
        // Once per set of singletons (a host may run its setup more than once).
        if (!Configured.TryAdd(Services.GetRequiredService<PropertyComponentMetadataProvider>(), Done))
            return;
        foreach (var type in UITypeResolver.ConcreteSubclasses(typeof(AutoPageConfig)))
        {
            var config = (AutoPageConfig)BreezerInjector.Create(Services, type);
            config.Services = Services;
            config.Initialise();
        }
        foreach (var type in UITypeResolver.ConcreteSubclasses(typeof(FormComponentConfig)))
        {
            var config = (FormComponentConfig)BreezerInjector.Create(Services, type);
            config.Services = Services;
            config.Initialize();
        }
    }
}
