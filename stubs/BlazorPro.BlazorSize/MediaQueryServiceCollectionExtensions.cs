// Stand-in for BlazorPro.BlazorSize (not served here): registers the matchMedia listener service (one per circuit).
using BlazorPro.BlazorSize;

namespace Microsoft.Extensions.DependencyInjection;

public static class MediaQueryServiceCollectionExtensions
{
    public static IServiceCollection AddMediaQueryService(this IServiceCollection services) =>
        services.AddScoped<MediaQueryService>();
}
