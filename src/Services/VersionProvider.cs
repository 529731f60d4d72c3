/*
 * Returns the executing assembly's informational version without any build metadata after a "+".
 */
using System.Linq;
using System.Reflection;

namespace SyriTec.DataViewer.Web.UI.Services;

public static class VersionProvider
{
    public static string GetVersion()
    {
        var version = Assembly
            .GetExecutingAssembly()
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()
            .InformationalVersion;
        // Split always yields at least one part, which is the text before the first "+", or the
        // whole string when there is none.
        version = version.Split('+').FirstOrDefault() ?? version;
        return version;
    }
}
