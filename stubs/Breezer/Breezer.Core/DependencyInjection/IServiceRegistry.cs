// Stand-in for the Breezer framework (not served): a probed class that adds registrations.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.DependencyInjection;

/// <summary>
/// Every non-abstract implementation in a probed assembly is created once by <c>AddBreezer</c>,
/// in assembly order (dependencies first, the host last, so the host's registrations win).
/// </summary>
public interface IServiceRegistry
{
    void ConfigureContainer(IServiceCollection services, IConfiguration configuration);
}
