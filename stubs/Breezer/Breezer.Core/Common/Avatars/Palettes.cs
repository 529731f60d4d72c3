// Stand-in for the Breezer framework (not served): colour and icon palettes for avatars and pickers.
namespace Breezer.Common.Avatars;

public interface IColorPaletteProvider
{
    Task<List<ColorPaletteModel>> GetColorPalette();
}

public interface IIconPaletteProvider
{
    Task<List<IconPaletteModel>> GetIconPalette();
}

public class ColorPaletteModel
{
    public string Name { get; set; }

    /// <summary>A CSS colour, e.g. "#1abc9c".</summary>
    public string WebCode { get; set; }
}

public class IconPaletteModel
{
    public string Name { get; set; }

    public List<string> SearchTerms { get; set; } = new();

    /// <summary>The CSS class that draws the icon.</summary>
    public string ClassName { get; set; }
}
