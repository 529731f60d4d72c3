// Stand-in for the Breezer framework (not served): the web URL helper service (registered, no member is called).
namespace Breezer.Networking;

/// <summary>Registered as a singleton so components can inject it; nothing calls its members.</summary>
public class WebUrlHelper
{
}
