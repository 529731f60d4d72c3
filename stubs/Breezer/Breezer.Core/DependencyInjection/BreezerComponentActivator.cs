// Stand-in for the Breezer framework (not served): creates components and fills their Breezer [Inject] properties.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace Breezer.DependencyInjection;

/// <summary>
/// Scoped component activator. Besides Breezer's [Inject], it resolves the component's Microsoft
/// [Inject] properties whose service is an open generic with Breezer injection, and injects those
/// instances once; the renderer then sets the same scoped instance.
/// </summary>
internal sealed class BreezerComponentActivator(IServiceProvider services) : IComponentActivator
{
    private static readonly ConcurrentDictionary<Type, Type[]> s_preResolved = new();

    public IComponent CreateInstance(Type componentType)
    {
        if (!typeof(IComponent).IsAssignableFrom(componentType))
        {
            throw new ArgumentException($"The type {componentType.FullName} does not implement {nameof(IComponent)}.", nameof(componentType));
        }

        var component = (IComponent)BreezerInjector.Create(services, componentType);
        foreach (var serviceType in s_preResolved.GetOrAdd(componentType, PreResolvedServiceTypes))
        {
            BreezerInjector.GetService(services, serviceType);
        }

        return component;
    }

    private static Type[] PreResolvedServiceTypes(Type type)
    {
        var types = new List<Type>();
        for (var c = type; c != null && c != typeof(object); c = c.BaseType)
        {
            foreach (var p in c.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (p.GetCustomAttribute<Microsoft.AspNetCore.Components.InjectAttribute>() is { Key: null }
                    && BreezerInjector.IsOpenGenericWithInjection(p.PropertyType))
                {
                    types.Add(p.PropertyType);
                }
            }
        }

        return types.ToArray();
    }
}
