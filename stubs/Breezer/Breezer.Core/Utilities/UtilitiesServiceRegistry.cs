// Stand-in for the Breezer framework (not served): library registrations for mapping and URL helpers.
using Breezer.AssemblyProbing;
using Breezer.DependencyInjection;
using Breezer.Mapping;
using Breezer.Networking;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Utilities;

/// <summary>
/// Registers <see cref="BreezerMapper"/>, the always-true default <see cref="IConditionalPropertyMapping{TFrom,TTo}"/>,
/// <see cref="WebUrlHelper"/>, and every concrete probed <see cref="MappingApplier{TFrom,TTo}"/> subclass
/// under its closed base (scoped).
/// </summary>
internal sealed class UtilitiesServiceRegistry : IServiceRegistry
{
    public void ConfigureContainer(IServiceCollection services, IConfiguration configuration)
    {
        services.AddScoped<BreezerMapper>();
        services.AddSingleton(typeof(IConditionalPropertyMapping<,>), typeof(ConditionalPropertyMapping<,>));
        services.AddSingleton<WebUrlHelper>();

        foreach (var type in AssemblyProvider.GetTypes())
        {
            if (type is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false })
            {
                for (var b = type.BaseType; b != null; b = b.BaseType)
                {
                    if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MappingApplier<,>))
                    {
                        services.AddScoped(b, type);
                        break;
                    }
                }
            }
        }
    }
}
