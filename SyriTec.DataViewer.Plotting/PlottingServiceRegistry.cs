using Breezer.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace SyriTec.DataViewer.Plotting;

/// <summary>The plotters are stateless (state lives on each Plot), so one instance serves everyone.</summary>
public class PlottingServiceRegistry : IServiceRegistry
{
    public void ConfigureContainer(IServiceCollection services, IConfiguration configuration)
    {
        services.AddSingleton<SeriesPlotter>();
        services.AddSingleton<EventsPlotter>();
    }
}
