// Stand-in for Breezer.Web.UI (not served here): adds this library (after its Breezer dependencies) to the probed assemblies.

// The application names SelectForEntityModel<TModel, TFilterModel> in C#; see that type.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SyriTec.DataViewer.Web.UI")]

namespace Breezer.Web.UI;

public class AssemblyRegistry : Breezer.AssemblyProbing.BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<Breezer.Utilities.AssemblyRegistry>();
        AddUniqueFrom<Breezer.Web.ApiClient.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
