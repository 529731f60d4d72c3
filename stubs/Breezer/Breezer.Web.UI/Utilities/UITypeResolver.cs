// Stand-in for Breezer.Web.UI (not served here): type look-ups over the probed assemblies (component overrides, implementations, entity configs).
using System.Collections.Concurrent;
using Breezer.AssemblyProbing;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Config;
using Microsoft.AspNetCore.Components;

namespace Breezer.Web.UI.Utilities;

public static class UITypeResolver
{
    private static readonly ConcurrentDictionary<Type, Type?> Overrides = new();
    private static List<Type>? _types;
    private static List<Type>? _components;
    private static Dictionary<string, IWebEntityConfig>? _entityConfigs;

    /// <summary>Every type of the probed assemblies, in probe order (dependencies first, host last).</summary>
    public static IReadOnlyList<Type> ProbedTypes => _types ??= AssemblyProvider.GetTypes().ToList();

    public static bool IsExplicitOnly(Type type) => type.IsDefined(typeof(ExplicitOnlyAttribute), false);

    /// <summary>
    /// The component that replaces <paramref name="componentType"/> (a type of this library): a probed,
    /// non-abstract, non-[ExplicitOnly] subclass from another assembly. Non-generic subclasses are looked at first,
    /// then open generic ones closed over the same type arguments. Within each group the most derived candidate
    /// wins; unrelated candidates for the same type (e.g. two special string editors) are ambiguous and give none.
    /// </summary>
    public static Type? FindOverride(Type componentType) => Overrides.GetOrAdd(componentType, static c =>
    {
        _components ??= ProbedTypes.Where(t => t.IsClass && !t.IsAbstract && typeof(IComponent).IsAssignableFrom(t)
            && t.Assembly != typeof(UITypeResolver).Assembly && !IsExplicitOnly(t)).ToList();
        var specific = new List<Type>();
        var generic = new List<Type>();
        foreach (var t in _components)
        {
            var candidate = t;
            if (t.IsGenericTypeDefinition)
            {
                if (!c.IsGenericType || t.GetGenericArguments().Length != c.GetGenericArguments().Length)
                    continue;
                try { candidate = t.MakeGenericType(c.GetGenericArguments()); }
                catch (Exception) { continue; }
            }
            if (candidate != c && c.IsAssignableFrom(candidate))
                (t.IsGenericTypeDefinition ? generic : specific).Add(candidate);
        }
        return Unambiguous(specific) ?? Unambiguous(generic);
    });

    private static Type? Unambiguous(List<Type> candidates)
    {
        var leaves = candidates.Where(t => !candidates.Any(o => o != t && o.IsSubclassOf(t))).Distinct().ToList();
        return leaves.Count == 1 ? leaves[0] : null;
    }

    /// <summary>
    /// For an open generic base class or interface, the concrete probed classes that close it, keyed by the
    /// closed type; where several close the same type the most derived wins (then the later one).
    /// </summary>
    public static Dictionary<Type, Type> MostDerivedImplementations(Type openGeneric)
    {
        var result = new Dictionary<Type, Type>();
        foreach (var t in ProbedTypes)
        {
            if (!t.IsClass || t.IsAbstract || t.IsGenericTypeDefinition || IsExplicitOnly(t))
                continue;
            foreach (var closed in ClosedForms(t, openGeneric))
            {
                // A more derived class replaces its base; of unrelated classes the later one wins.
                if (!result.TryGetValue(closed, out var current) || !current.IsSubclassOf(t))
                    result[closed] = t;
            }
        }
        return result;
    }

    /// <summary>Concrete probed classes deriving from <paramref name="baseType"/>.</summary>
    public static IEnumerable<Type> ConcreteSubclasses(Type baseType) =>
        ProbedTypes.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && baseType.IsAssignableFrom(t) && t != baseType);

    /// <summary>The web entity config (a probed IWebEntityConfig implementation) whose Identifier matches.</summary>
    public static IWebEntityConfig? EntityConfig(string identifier)
    {
        _entityConfigs ??= ConcreteSubclasses(typeof(IWebEntityConfig))
            .Where(t => t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => (IWebEntityConfig)Activator.CreateInstance(t)!)
            .GroupBy(c => c.Identifier ?? "", StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.Last(), StringComparer.OrdinalIgnoreCase);
        return identifier != null && _entityConfigs.TryGetValue(identifier, out var config) ? config : null;
    }

    /// <summary>One shared instance of a web entity config type.</summary>
    public static TConfig EntityConfig<TConfig>() where TConfig : IWebEntityConfig =>
        (TConfig)EntityConfigsByType.GetOrAdd(typeof(TConfig), t => (IWebEntityConfig)Activator.CreateInstance(t)!);

    private static readonly ConcurrentDictionary<Type, IWebEntityConfig> EntityConfigsByType = new();

    private static IEnumerable<Type> ClosedForms(Type type, Type openGeneric)
    {
        if (openGeneric.IsInterface)
            return type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == openGeneric);
        var found = new List<Type>();
        for (var b = type.BaseType; b != null; b = b.BaseType)
            if (b.IsGenericType && b.GetGenericTypeDefinition() == openGeneric)
                found.Add(b);
        return found;
    }
}
