/*
 * Turns each DataSeriesColor enum value into a palette entry. The entry's name is the enum member
 * name, and its web color is resolved for the current theme. Entries follow the order
 * Enum.GetValues returns, which is by underlying value. The theme is read on every call, so a
 * theme change yields different codes the next time.
 */
using Breezer.Common.Avatars;
using Breezer.DependencyInjection;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;

namespace SyriTec.DataViewer.Web.UI.Providers;

public class DataPlotSeriesPaletteProvider : IColorPaletteProvider
{
    [Inject] public ThemeManager _themeManager { protected get; init; }

    public Task<List<ColorPaletteModel>> GetColorPalette()
    {
        List<ColorPaletteModel> colors = new List<ColorPaletteModel>();


        foreach (DataSeriesColor seriesColor in (DataSeriesColor[])Enum.GetValues(typeof(DataSeriesColor)))
        {
            colors.Add(new ColorPaletteModel()
            {
                Name = seriesColor.ToString(),
                WebCode = seriesColor.GetThemedColorWebCode(_themeManager.Theme)
            });
        }

        return Task.FromResult(colors);
    }
}
