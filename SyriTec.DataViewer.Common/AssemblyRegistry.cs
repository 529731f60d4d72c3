/*
 * Builds the probing list from the Breezer.Utilities registry's assemblies and makes this assembly
 * the host.
 */
using Breezer.AssemblyProbing;

namespace SyriTec.DataViewer.Common;

public class AssemblyRegistry : BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<Breezer.Utilities.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
