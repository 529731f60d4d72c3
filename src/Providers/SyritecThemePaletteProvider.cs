/*
 * Serves two palettes: a fixed list of named colors, and a list of icons built from a JSON file
 * fetched over HTTP. The icon list starts with five built-in defaults. It then adds one entry for
 * each icon in the file that declares styles, turning each name into a class name through the icon
 * constants helper. A successful load is kept in a field and returned on later calls. A failed
 * request or a null document returns an empty list and is not kept, so the next call tries again.
 */
using System.Text.Json.Serialization;
using Breezer.Common.Avatars;
using Breezer.DependencyInjection;
using Breezer.Networking.HttpClients;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Providers;

public class SyritecThemePaletteProvider : IColorPaletteProvider, IIconPaletteProvider
{
    /// <summary>
    /// Holds 24 named colors with hex web codes, served in this order. The property is protected,
    /// so only this class or a subclass can replace the set.
    /// </summary>
    protected ColorPaletteModel[] ColorCodes { get; set; } = new ColorPaletteModel[]
    {
        new ColorPaletteModel()
        {
            Name = "Turquoise", WebCode = "#1abc9c"
        },
        new ColorPaletteModel()
        {
            Name = "Green Sea", WebCode = "#16a085"
        },
        new ColorPaletteModel()
        {
            Name = "Nephritis", WebCode = "#27ae60"
        },
        new ColorPaletteModel()
        {
            Name = "Emerald", WebCode = "#2ecc71"
        },
        new ColorPaletteModel()
        {
            Name = "Peter River", WebCode = "#3498db"
        },
        new ColorPaletteModel()
        {
            Name = "CD", WebCode = "#008198"
        },
        new ColorPaletteModel()
        {
            Name = "Belize Hole", WebCode = "#2980b9"
        },
        new ColorPaletteModel()
        {
            Name = "Amethyst", WebCode = "#9b59b6"
        },
        new ColorPaletteModel()
        {
            Name = "Wisteria", WebCode = "#8e44ad"
        },
        new ColorPaletteModel()
        {
            Name = "Wet Asphalt", WebCode = "#34495e"
        },
        new ColorPaletteModel()
        {
            Name = "Midnight Blue", WebCode = "#2c3e50"
        },
        new ColorPaletteModel()
        {
            Name = "Sun Flower", WebCode = "#f1c40f"
        },
        new ColorPaletteModel()
        {
            Name = "Orange", WebCode = "#f39c12"
        },
        new ColorPaletteModel()
        {
            Name = "American", WebCode = "#fd8800"
        },
        new ColorPaletteModel()
        {
            Name = "Safety", WebCode = "#fd6b00"
        },
        new ColorPaletteModel()
        {
            Name = "Aerospace", WebCode = "#ff4e01"
        },
        new ColorPaletteModel()
        {
            Name = "Carrot", WebCode = "#e67e22"
        },
        new ColorPaletteModel()
        {
            Name = "Pumpkin", WebCode = "#d35400"
        },
        new ColorPaletteModel()
        {
            Name = "Alizarin", WebCode = "#e74c3c"
        },
        new ColorPaletteModel()
        {
            Name = "Pomegranate", WebCode = "#c0392b"
        },
        new ColorPaletteModel()
        {
            Name = "Silver", WebCode = "#bdc3c7"
        },
        new ColorPaletteModel()
        {
            Name = "Concrete", WebCode = "#95a5a6"
        },
        new ColorPaletteModel()
        {
            Name = "Asbestos", WebCode = "#7f8c8d"
        },
        new ColorPaletteModel()
        {
            Name = "Granite", WebCode = "#656565"
        }
    };

    [Inject]
    public required UIHostHttpClient HttpClient { get; init; }

    /// <summary>
    /// ToList gives each caller a new list, so adding or removing entries leaves ColorCodes
    /// unchanged. The entries themselves are still shared objects.
    /// </summary>
    public Task<List<ColorPaletteModel>> GetColorPalette()
    {
        return Task.FromResult(ColorCodes.ToList());
    }


    /// <summary>
    /// The leading slash makes the path resolve from the root of the client's base address.
    /// </summary>
    protected const string iconJsonFilePath = "/icons/SyritecIcons.json";
    /// <summary>
    /// This stays null until the first successful load. After that, every call returns this same
    /// list instance, so a caller's changes are seen by later callers.
    /// </summary>
    protected List<IconPaletteModel>? _icons = null;

    public async Task<List<IconPaletteModel>> GetIconPalette()
    {
        if (_icons != null)
        {
            return _icons;
        }

        HttpResponseMessage httpResponseMessage = await HttpClient.Client.GetAsync(iconJsonFilePath);

        // A non-success status returns an empty list rather than the defaults, and nothing is
        // stored.
        if (!httpResponseMessage.IsSuccessStatusCode)
        {
            return new List<IconPaletteModel>();
        }

        var stream = await httpResponseMessage.Content.ReadAsStreamAsync();
        // Keys bind through the JsonPropertyName names on IconJson. Malformed JSON throws, and a
        // document that is literally null returns null.
        Dictionary<string, IconJson>? iconJsonDict =
            System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, IconJson>>(stream);

        if (iconJsonDict == null)
        {
            return new List<IconPaletteModel>();
        }


        // Defaults come first. A file icon with the same name as a default is added a second time
        // rather than merged.
        var icons = GetDefaultIcons();

        foreach (var (name, iconJson) in iconJsonDict)
        {
            // An icon whose styles value is missing or null is skipped. An empty styles list still
            // counts, so that icon is kept.
            if (iconJson.Styles == null)
            {
                continue;
            }

            // Missing search terms become an empty list, so entries from the file never carry null
            // search terms.
            IconPaletteModel iconPalette = new()
            {
                Name = name,
                SearchTerms = iconJson.SearchTerms ?? new List<string>(),
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon(name)
            };

            icons.Add(iconPalette);
        }

        _icons = icons;
        return _icons;
    }

    /// <summary>
    /// Each call builds new default objects, and every default includes the search term "default".
    /// </summary>
    private List<IconPaletteModel> GetDefaultIcons()
    {
        return new List<IconPaletteModel>()
        {
            new IconPaletteModel()
            {
                Name = "gauge", SearchTerms = new List<string>() { "gauge", "default" },
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon("gauge")
            },
            new IconPaletteModel()
            {
                Name = "water", SearchTerms = new List<string>() { "water", "default" },
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon("water")
            },
            new IconPaletteModel()
            {
                Name = "bolt", SearchTerms = new List<string>() { "bolt", "default" },
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon("bolt")
            },
            new IconPaletteModel()
            {
                Name = "wave-pulse", SearchTerms = new List<string>() { "wave", "pulse", "default" },
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon("wave-pulse")
            },
            new IconPaletteModel()
            {
                Name = "arrows-left-right-to-line",
                SearchTerms = new List<string>() { "arrows", "left", "right", "line", "default" },
                ClassName = SyritecIconConstants.GetFaIconFromParameterIcon("arrows-left-right-to-line")
            }
        };
    }

    /// <summary>
    /// Describes one value in the icon JSON object, which is keyed by icon name; only the search
    /// and styles properties are read.
    /// </summary>
    private class IconJson
    {
        [JsonPropertyName("search")] public List<string>? SearchTerms { get; set; }
        [JsonPropertyName("styles")] public List<string>? Styles { get; set; }
    }
}
