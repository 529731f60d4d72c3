namespace SyriTec.DataViewer.Plotting;

/// <summary>Probing entry for this assembly (its <see cref="PlottingServiceRegistry"/> registers the plotters).</summary>
public class AssemblyRegistry : Breezer.AssemblyProbing.BaseAssemblyRegistry
{
    protected override void BuildAssemblyList()
    {
        AddUniqueFrom<Breezer.AssemblyProbing.AssemblyRegistry>();
        SetHostAssembly(typeof(AssemblyRegistry).Assembly);
    }
}
