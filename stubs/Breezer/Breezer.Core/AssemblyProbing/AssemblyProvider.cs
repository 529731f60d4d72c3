// Stand-in for the Breezer framework (not served): the list of probed assemblies and their types.
using System.Collections.Concurrent;
using System.Reflection;

namespace Breezer.AssemblyProbing;

/// <summary>
/// Knows the probed assemblies: the host's registry list (set by <c>AddBreezer</c>) or, until a host
/// is set, the merged lists of the assemblies reported by their module initialisers.
/// </summary>
public static class AssemblyProvider
{
    private static readonly object s_lock = new();
    private static readonly List<Assembly> s_reported = new();
    private static readonly ConcurrentDictionary<Assembly, Type[]> s_types = new();
    private static Assembly s_host;
    private static IReadOnlyList<Assembly> s_assemblies;

    /// <summary>Called from a module initialiser; only records the assembly.</summary>
    public static void OnBreezerProbedAssemblyLoaded(Assembly assembly)
    {
        lock (s_lock)
        {
            if (!s_reported.Contains(assembly))
            {
                s_reported.Add(assembly);
                if (s_host is null)
                {
                    s_assemblies = null;
                }
            }
        }
    }

    /// <summary>Probed assemblies in order: dependencies first, the host last.</summary>
    public static IReadOnlyList<Assembly> Assemblies
    {
        get
        {
            lock (s_lock)
            {
                return s_assemblies ??= Build(s_host is null ? s_reported.ToArray() : [s_host]);
            }
        }
    }

    /// <summary>Makes <paramref name="hostAssembly"/>'s registry list the probed list and returns it.</summary>
    public static IReadOnlyList<Assembly> UseHostAssembly(Assembly hostAssembly)
    {
        lock (s_lock)
        {
            s_host = hostAssembly;
            return s_assemblies = Build([hostAssembly]);
        }
    }

    /// <summary>Every type of every probed assembly, non-public and nested included, in assembly order.</summary>
    public static IEnumerable<Type> GetTypes() => Assemblies.SelectMany(GetTypes);

    /// <summary>The loadable types of one assembly (types that fail to load are left out).</summary>
    public static Type[] GetTypes(Assembly assembly) => s_types.GetOrAdd(assembly, static a =>
    {
        try
        {
            return a.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types.Where(t => t != null).ToArray();
        }
    });

    /// <summary>Position of an assembly in <see cref="Assemblies"/>, or -1.</summary>
    public static int IndexOf(Assembly assembly)
    {
        var list = Assemblies;
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i] == assembly)
            {
                return i;
            }
        }

        return -1;
    }

    private static IReadOnlyList<Assembly> Build(IEnumerable<Assembly> roots)
    {
        var list = new List<Assembly>();
        foreach (var root in roots)
        {
            var registry = RegistryOf(root);
            foreach (var assembly in registry?.Assemblies ?? [typeof(AssemblyProvider).Assembly, root])
            {
                if (!list.Contains(assembly))
                {
                    list.Add(assembly);
                }
            }
        }

        return list;
    }

    // The assembly's concrete registry; a user subclass wins over the generated "AssemblyRegistry".
    private static BaseAssemblyRegistry RegistryOf(Assembly assembly)
    {
        var type = GetTypes(assembly)
            .Where(t => typeof(BaseAssemblyRegistry).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                        && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            .OrderBy(t => t.Name == nameof(AssemblyRegistry) ? 1 : 0)
            .FirstOrDefault();
        return type is null ? null : (BaseAssemblyRegistry)Activator.CreateInstance(type, nonPublic: true);
    }
}
