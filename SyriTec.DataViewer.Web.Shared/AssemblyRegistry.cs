/*
 * Builds the assembly list from Common's AssemblyRegistry and sets this shared assembly as the
 * host.
 */
using Breezer.AssemblyProbing;

namespace SyriTec.DataViewer.Web.Shared;

public class AssemblyRegistry : BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<Common.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
