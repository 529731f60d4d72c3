// Stand-in for the Breezer framework (not served): the registry of Breezer's API-client part.
namespace Breezer.Web.ApiClient;

public class AssemblyRegistry : AssemblyProbing.BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<Utilities.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
