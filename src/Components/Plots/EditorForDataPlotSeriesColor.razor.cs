/*
 * A color editor that, when it initializes, replaces the inherited theme palette with the palette
 * fetched asynchronously from the injected data-plot series palette provider.
 */
using Breezer.Web.UI.Components.Forms.EditorFor.ThemePalette;
using SyriTec.DataViewer.Web.UI.Providers;
using Breezer.DependencyInjection;


namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[ExplicitOnly]
public class EditorForDataPlotSeriesColor : EditorForColor
{
    [Inject] public DataPlotSeriesPaletteProvider _dataPlotSeriesPaletteProvider { protected get; init; } = default!;

    protected override async Task OnInitializedAsync()
    {
        themePalette = await _dataPlotSeriesPaletteProvider.GetColorPalette();
    }
}
