// Stand-in for the Breezer framework (not served): the registry of Breezer's utilities part.
namespace Breezer.Utilities;

public class AssemblyRegistry : AssemblyProbing.BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<AssemblyProbing.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
