// Stand-in for Breezer.Web.UI (not served here): colour to CSS hex conversion.
using System.Drawing;

namespace Breezer.Web.UI.Components.Canvas;

public static class ColorExtensions
{
    /// <summary>"#rrggbb", or "#rrggbbaa" for a translucent colour.</summary>
    public static string ToHexString(this Color c) =>
        c.A == 255 ? $"#{c.R:x2}{c.G:x2}{c.B:x2}" : $"#{c.R:x2}{c.G:x2}{c.B:x2}{c.A:x2}";
}
