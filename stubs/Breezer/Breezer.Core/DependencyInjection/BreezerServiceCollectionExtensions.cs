// Stand-in for the Breezer framework (not served): start-up (probing, registries, auto-registration, injection) and AddAllAsScoped.
using System.Reflection;
using System.Runtime.CompilerServices;
using Breezer.AssemblyProbing;
using Breezer.Config;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.DependencyInjection;

public static class BreezerServiceCollectionExtensions
{
    /// <summary>
    /// Probes <paramref name="hostAssembly"/>'s registry list (dependencies first, host last), runs every
    /// probed <see cref="IServiceRegistry"/> in that order, registers probed service classes that nobody
    /// registered, turns registrations of types with Breezer [Inject] properties into injecting factories
    /// (same lifetime), and installs the component activator that injects components.
    /// </summary>
    public static IServiceCollection AddBreezer(this IServiceCollection services, IConfiguration configuration, Assembly hostAssembly)
    {
        AssemblyProvider.UseHostAssembly(hostAssembly);
        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (type is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false } && typeof(IServiceRegistry).IsAssignableFrom(type))
            {
                ((IServiceRegistry)Activator.CreateInstance(type, nonPublic: true)).ConfigureContainer(services, configuration);
            }
        }

        AddProbedServices(services);
        UseInjectingFactories(services);
        services.AddScoped<IComponentActivator, BreezerComponentActivator>();
        return services;
    }

    /// <summary>
    /// In a scope: creates each probed <see cref="ISetupAction"/> (and takes those registered in DI),
    /// fills its [Inject] properties and calls <see cref="ISetupAction.Initialize"/>, in assembly order.
    /// </summary>
    public static void RunBreezerSetup(this IServiceProvider services)
    {
        using var scope = services.CreateScope();
        var provider = scope.ServiceProvider;
        var actions = provider.GetServices<ISetupAction>().ToList();
        var registered = actions.Select(a => a.GetType()).ToHashSet();
        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (type is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false } && typeof(ISetupAction).IsAssignableFrom(type) && !registered.Contains(type))
            {
                actions.Add((ISetupAction)BreezerInjector.Create(provider, type));
            }
        }

        foreach (var action in actions.OrderBy(a => AssemblyProvider.IndexOf(a.GetType().Assembly)))
        {
            BreezerInjector.Inject(action, provider);
            action.Initialize();
        }
    }

    /// <summary>
    /// Registers, scoped, every probed non-abstract class (not [ExplicitOnly]) under each closed form of
    /// <paramref name="openGenericServiceType"/> it implements; an open generic implementation whose
    /// parameters match the service's is registered as an open generic.
    /// </summary>
    public static IServiceCollection AddAllAsScoped(this IServiceCollection services, Type openGenericServiceType)
    {
        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (!type.IsClass || type.IsAbstract || type.IsDefined(typeof(ExplicitOnlyAttribute), false))
            {
                continue;
            }

            var bases = new List<Type>(type.GetInterfaces());
            for (var b = type.BaseType; b != null; b = b.BaseType)
            {
                bases.Add(b);
            }

            foreach (var service in bases.Where(b => b.IsGenericType && b.GetGenericTypeDefinition() == openGenericServiceType))
            {
                if (!type.IsGenericTypeDefinition)
                {
                    services.AddScoped(service, type);
                }
                else if (service.GetGenericArguments().SequenceEqual(type.GetGenericArguments()))
                {
                    services.AddScoped(openGenericServiceType, type);
                }
            }
        }

        return services;
    }

    // B3: probed service classes (with Breezer [Inject] properties, or only constructors whose parameters
    // DI can supply) that no registry registered are added as themselves, scoped; open generics as such.
    private static void AddProbedServices(IServiceCollection services)
    {
        var registered = services.Where(d => !d.IsKeyedService).Select(d => d.ServiceType).ToHashSet();
        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (type.Assembly != typeof(BreezerInjector).Assembly && IsServiceClass(type) && registered.Add(type))
            {
                services.AddScoped(type);
            }
        }

        // A plain class (parameterless, nothing injected, not generic: those come from open registrations)
        // that some probed type [Inject]s by its own type.
        foreach (var wanted in AssemblyProvider.GetTypes().SelectMany(BreezerInjector.GetInjectProperties).Select(p => p.PropertyType).ToList())
        {
            if (wanted is { IsClass: true, IsAbstract: false, IsGenericType: false } && AssemblyProvider.IndexOf(wanted.Assembly) >= 0
                && wanted.Assembly != typeof(BreezerInjector).Assembly && !typeof(IComponent).IsAssignableFrom(wanted) && registered.Add(wanted))
            {
                services.AddScoped(wanted);
            }
        }
    }

    private static bool IsServiceClass(Type type)
    {
        if (!type.IsClass || type.IsAbstract || type.Name.Contains('<')
            || type.IsDefined(typeof(ExplicitOnlyAttribute), false) || type.IsDefined(typeof(CompilerGeneratedAttribute), false)
            || typeof(IComponent).IsAssignableFrom(type) || typeof(Attribute).IsAssignableFrom(type)
            || typeof(Exception).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)
            || type.GetMethod("<Clone>$", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
        {
            return false;
        }

        if (BreezerInjector.HasInjectProperties(type))
        {
            return true;
        }

        var constructors = type.GetConstructors();
        return constructors.Length > 0 && constructors.All(c => c.GetParameters().Length > 0)
            && constructors.Any(c => c.GetParameters().All(p => p.HasDefaultValue || !(p.ParameterType.IsValueType || p.ParameterType == typeof(string))));
    }

    // Closed registrations of types with Breezer [Inject] properties become factories that create and
    // inject; open generic ones cannot, so they are noted for the activator (their instances are
    // injected once when the injector or the activator resolves them).
    private static void UseInjectingFactories(IServiceCollection services)
    {
        for (var i = 0; i < services.Count; i++)
        {
            var descriptor = services[i];
            if (descriptor.IsKeyedService || descriptor.ImplementationType is not { } implementation || !BreezerInjector.HasInjectProperties(implementation))
            {
                continue;
            }

            if (descriptor.ServiceType.IsGenericTypeDefinition)
            {
                BreezerInjector.AddOpenGenericService(descriptor.ServiceType);
            }
            else
            {
                services[i] = new ServiceDescriptor(descriptor.ServiceType, sp => BreezerInjector.Create(sp, implementation), descriptor.Lifetime);
            }
        }
    }
}
