// Stand-in for the Breezer framework (not served): namespaces that callers import but take no member from.
// A namespace exists for a using directive only if it holds a type; each gets one empty marker whose
// name no importing file uses.

namespace Breezer.Utilities.Env
{
    public static class UtilitiesEnvNamespaceMarker
    {
    }
}

namespace Breezer.Utilities.Helpers
{
    public static class UtilitiesHelpersNamespaceMarker
    {
    }
}

namespace Breezer.Extensions
{
    public static class BreezerExtensionsNamespaceMarker
    {
    }
}

namespace Breezer.Mapping.Utilities
{
    public static class MappingUtilitiesNamespaceMarker
    {
    }
}

namespace Breezer.Networking.Models
{
    public static class NetworkingModelsNamespaceMarker
    {
    }
}

namespace Breezer.Networking.Models.QueryModels
{
    public static class NetworkingQueryModelsNamespaceMarker
    {
    }
}

namespace Breezer.Web.ApiClient.ControllerCalls
{
    public static class ApiClientControllerCallsNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared
{
    public static class WebSharedNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Dtos
{
    public static class WebSharedDtosNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Enums
{
    public static class WebSharedEnumsNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Helpers
{
    public static class WebSharedHelpersNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Utilities
{
    public static class WebSharedUtilitiesNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Services
{
    public static class WebSharedServicesNamespaceMarker
    {
    }
}

namespace Breezer.Web.Shared.Models.Client
{
    public static class WebSharedModelsClientNamespaceMarker
    {
    }
}
