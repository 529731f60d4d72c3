using System.Drawing;
using System.Globalization;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.Utilities;

/// <summary>
/// One table holds each series colour's shade per theme: the light theme uses the deeper shade,
/// the dark theme a lighter one that reads on a dark background.
/// </summary>
public static class DataSeriesColorExtensions
{
    private static readonly Dictionary<DataSeriesColor, (int Light, int Dark)> Shades = new()
    {
        [DataSeriesColor.Blue] = (0x1F77B4, 0x5DADE2),
        [DataSeriesColor.Orange] = (0xFF7F0E, 0xFFA65C),
        [DataSeriesColor.Green] = (0x2CA02C, 0x6FCF6F),
        [DataSeriesColor.Red] = (0xD62728, 0xF1706F),
        [DataSeriesColor.Purple] = (0x9467BD, 0xC39BE3),
        [DataSeriesColor.Brown] = (0x8C564B, 0xC49A8F),
        [DataSeriesColor.Pink] = (0xE377C2, 0xF4A7DC),
        [DataSeriesColor.Grey] = (0x7F7F7F, 0xBDBDBD),
        [DataSeriesColor.Olive] = (0xBCBD22, 0xDDDE5A),
        [DataSeriesColor.Cyan] = (0x17BECF, 0x6FE3EF),
    };

    public static Color GetThemedColor(this DataSeriesColor color, Theme theme)
    {
        var shades = Shades.TryGetValue(color, out var s) ? s : Shades[DataSeriesColor.Blue];
        return Color.FromArgb(unchecked((int)0xFF000000) | (theme == Theme.Dark ? shades.Dark : shades.Light));
    }

    /// <summary>CSS colour, e.g. "#1f77b4".</summary>
    public static string GetThemedColorWebCode(this DataSeriesColor color, Theme theme)
    {
        var c = color.GetThemedColor(theme);
        return $"#{c.R:x2}{c.G:x2}{c.B:x2}";
    }

    /// <summary>
    /// The series colour whose shade in <paramref name="theme"/> is <paramref name="webCode"/>
    /// ("#rrggbb", case-insensitive); a code not in the table gives the nearest shade.
    /// </summary>
    public static DataSeriesColor GetDataSeriesColorFromWebCode(this string webCode, Theme theme)
    {
        var hex = (webCode ?? "").Trim().TrimStart('#');
        if (!int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb) || hex.Length != 6)
            return default;
        Color target = Color.FromArgb(rgb);
        return Shades.Keys.MinBy(k =>
        {
            var c = k.GetThemedColor(theme);
            int dr = c.R - target.R, dg = c.G - target.G, db = c.B - target.B;
            return dr * dr + dg * dg + db * db;
        });
    }
}
