// Stand-in for Breezer.Web.UI (not served here): finds an entity's web config and navigator from its auto page identifier.
using Breezer.Web.Shared.Config;
using Breezer.Web.UI.Utilities;

namespace Breezer.Web.UI.AutoPages;

internal static class EntityNavigation
{
    public static IWebEntityConfig Config(string identifier) => UITypeResolver.EntityConfig(identifier);

    /// <summary>The registered IAutoPageNavigator&lt;XWebEntityConfig&gt; of the entity, or null.</summary>
    public static IAutoPageNavigator Navigator(IServiceProvider services, string identifier) =>
        Config(identifier) is { } config
            ? services.GetService(typeof(IAutoPageNavigator<>).MakeGenericType(config.GetType())) as IAutoPageNavigator
            : null;
}
