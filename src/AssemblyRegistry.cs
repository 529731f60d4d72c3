/*
 * Builds the list of assemblies the Breezer probing system should scan for this UI assembly, and
 * announces the assembly to the provider as soon as it loads.
 */
using System.Reflection;

namespace SyriTec.DataViewer.Web.UI;

#pragma warning disable CS1591
public abstract class BaseGeneratedAssemblyRegistry : Breezer.AssemblyProbing.BaseAssemblyRegistry
{
    /// <summary>
    /// Each dependency registry is added only when its hook allows it; the host assembly is set
    /// last, after all dependencies.
    /// </summary>
    protected override void BuildAssemblyList()
    {
        if (ShouldAddBreezerAssemblyProbingAssembly())
        {
            AddUniqueFrom<Breezer.AssemblyProbing.AssemblyRegistry>();
        }

        if (ShouldAddBreezerUtilitiesAssembly())
        {
            AddUniqueFrom<Breezer.Utilities.AssemblyRegistry>();
        }

        if (ShouldAddBreezerWebApiClientAssembly())
        {
            AddUniqueFrom<Breezer.Web.ApiClient.AssemblyRegistry>();
        }

        if (ShouldAddBreezerWebUIAssembly())
        {
            AddUniqueFrom<Breezer.Web.UI.AssemblyRegistry>();
        }

        if (ShouldAddSyriTecDataViewerPlottingAssembly())
        {
            AddUniqueFrom<SyriTec.DataViewer.Plotting.AssemblyRegistry>();
        }

        if (ShouldAddSyriTecDataViewerWebSharedAssembly())
        {
            AddUniqueFrom<SyriTec.DataViewer.Web.Shared.AssemblyRegistry>();
        }

        SetHostAssembly(typeof(BaseGeneratedAssemblyRegistry).Assembly);
    }

    /// <summary>
    /// Every hook returns true, so by default all six dependencies are included; a subclass
    /// overrides one to leave that assembly out.
    /// </summary>
    protected virtual bool ShouldAddBreezerAssemblyProbingAssembly() => true;
    protected virtual bool ShouldAddBreezerUtilitiesAssembly() => true;
    protected virtual bool ShouldAddBreezerWebApiClientAssembly() => true;
    protected virtual bool ShouldAddBreezerWebUIAssembly() => true;
    protected virtual bool ShouldAddSyriTecDataViewerPlottingAssembly() => true;
    protected virtual bool ShouldAddSyriTecDataViewerWebSharedAssembly() => true;
}
#pragma warning restore CS1591

#pragma warning disable CS1591
/// <summary>
/// Concrete, empty registry that keeps every default hook.
/// </summary>
public class AssemblyRegistry : BaseGeneratedAssemblyRegistry
{
}
#pragma warning restore CS1591

internal class AssemblyRegistryInitializer
{
    /// <summary>
    /// The runtime runs a module initializer once, before other code in this module is used, so the
    /// provider learns of this assembly without an explicit registration call.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Initialize()
    {
        Breezer.AssemblyProbing.AssemblyProvider
            .OnBreezerProbedAssemblyLoaded(typeof(AssemblyRegistryInitializer).Assembly);
    }
}
