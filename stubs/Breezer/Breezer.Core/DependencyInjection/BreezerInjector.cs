// Stand-in for the Breezer framework (not served): fills Breezer [Inject] properties from DI.
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.DependencyInjection;

/// <summary>
/// Property injection for <see cref="InjectAttribute"/>. Each instance is injected at most once
/// (tracked weakly); every service resolved for a property is itself injected once, which is how
/// instances Microsoft DI creates without a factory (open generics) get their properties.
/// </summary>
public static class BreezerInjector
{
    private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> s_properties = new();
    private static readonly ConcurrentDictionary<Type, ObjectFactory> s_factories = new();
    private static readonly ConcurrentDictionary<Type, byte> s_openGenericServices = new();
    private static readonly ConditionalWeakTable<object, object> s_injected = new();
    private static readonly object s_done = new();

    /// <summary>The [Inject] properties of a type and its base classes, public or not.</summary>
    public static IReadOnlyList<PropertyInfo> GetInjectProperties(Type type) => s_properties.GetOrAdd(type, static t =>
    {
        var found = new List<PropertyInfo>();
        try
        {
            for (var c = t; c != null && c != typeof(object); c = c.BaseType)
            {
                found.AddRange(c.GetProperties(Declared).Where(p => p.IsDefined(typeof(InjectAttribute), false) && p.GetIndexParameters().Length == 0));
            }
        }
        catch (Exception e) when (e is TypeLoadException or FileNotFoundException)
        {
        }

        return found.ToArray();
    });

    public static bool HasInjectProperties(Type type) => GetInjectProperties(type).Count > 0;

    /// <summary>
    /// Fills every null [Inject] property of <paramref name="target"/> from <paramref name="services"/>,
    /// unless this instance was injected before. Throws, naming the property, when a service is missing.
    /// </summary>
    public static T Inject<T>(T target, IServiceProvider services)
    {
        if (target is null || target.GetType().IsValueType)
        {
            return target;
        }

        var properties = GetInjectProperties(target.GetType());
        if (properties.Count == 0 || !s_injected.TryAdd(target, s_done))
        {
            return target;
        }

        foreach (var property in properties)
        {
            if (property.SetMethod is null)
            {
                throw new InvalidOperationException($"The [Inject] property '{property.Name}' on type '{target.GetType().FullName}' has no setter.");
            }

            if (property.GetMethod != null && property.GetValue(target) != null)
            {
                continue;
            }

            var service = services.GetService(property.PropertyType) ?? throw new InvalidOperationException(
                $"Cannot provide a value for property '{property.Name}' on type '{target.GetType().FullName}'. " +
                $"There is no registered service of type '{property.PropertyType}'.");
            property.SetValue(target, service);
            Inject(service, services);
        }

        return target;
    }

    /// <summary>Resolves a service and injects its [Inject] properties once; null when not registered.</summary>
    public static object GetService(IServiceProvider services, Type serviceType) => Inject(services.GetService(serviceType), services);

    /// <summary>Creates <paramref name="type"/> through its constructor (parameters from DI), then injects it.</summary>
    public static object Create(IServiceProvider services, Type type) =>
        Inject(s_factories.GetOrAdd(type, FactoryFor)(services, null), services);

    // Public constructors take their parameters from DI; a type with only a non-public parameterless one is still created.
    private static ObjectFactory FactoryFor(Type type)
    {
        try
        {
            return ActivatorUtilities.CreateFactory(type, Type.EmptyTypes);
        }
        catch (InvalidOperationException) when (type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes) != null)
        {
            return (_, _) => Activator.CreateInstance(type, nonPublic: true);
        }
    }

    /// <summary>Open generic service types whose implementation carries [Inject] properties.</summary>
    internal static void AddOpenGenericService(Type openServiceType) => s_openGenericServices.TryAdd(openServiceType, 0);

    internal static bool IsOpenGenericWithInjection(Type serviceType) =>
        serviceType.IsConstructedGenericType && s_openGenericServices.ContainsKey(serviceType.GetGenericTypeDefinition());
}
