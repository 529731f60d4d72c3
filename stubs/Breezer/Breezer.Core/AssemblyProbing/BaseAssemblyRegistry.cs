// Stand-in for the Breezer framework (not served): the per-assembly list of probed assemblies.
using System.Reflection;

namespace Breezer.AssemblyProbing;

/// <summary>
/// One assembly's probing list: its dependencies' lists first (de-duplicated), then the assembly
/// itself. Built lazily, once.
/// </summary>
public abstract class BaseAssemblyRegistry
{
    private readonly List<Assembly> _assemblies = new();
    private bool _built;

    public Assembly HostAssembly { get; private set; }

    /// <summary>The ordered list: dependencies before dependants, this registry's host last.</summary>
    public IReadOnlyList<Assembly> Assemblies
    {
        get
        {
            if (!_built)
            {
                _built = true; // set first, so a re-entrant call sees the partial list instead of looping
                BuildAssemblyList();
            }

            return _assemblies;
        }
    }

    /// <summary>Adds the dependencies' registries, then calls <see cref="SetHostAssembly"/>. By default only this registry's own assembly.</summary>
    protected virtual void BuildAssemblyList() => SetHostAssembly(GetType().Assembly);

    /// <summary>Appends every assembly of <typeparamref name="TRegistry"/>'s list not already listed.</summary>
    protected void AddUniqueFrom<TRegistry>() where TRegistry : BaseAssemblyRegistry, new()
    {
        foreach (var assembly in new TRegistry().Assemblies)
        {
            AddUnique(assembly);
        }
    }

    /// <summary>Marks (and appends, if not yet listed) the assembly this registry stands for.</summary>
    protected void SetHostAssembly(Assembly assembly)
    {
        HostAssembly = assembly;
        AddUnique(assembly);
    }

    private void AddUnique(Assembly assembly)
    {
        if (!_assemblies.Contains(assembly))
        {
            _assemblies.Add(assembly);
        }
    }
}

/// <summary>The registry of the probing part of Breezer.</summary>
public class AssemblyRegistry : BaseAssemblyRegistry
{
    protected override void BuildAssemblyList() => SetHostAssembly(typeof(AssemblyRegistry).Assembly);
}
