// Stand-in for Breezer.Web.UI (not served here): a colour editor (web colour code) picking from the theme palette.
using Breezer.Common.Avatars;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Components.Forms.EditorFor.ThemePalette;

public class EditorForColor : EditorFor<string>
{
    /// <summary>The swatches offered; by default the registered IColorPaletteProvider's palette.</summary>
    protected List<ColorPaletteModel> themePalette = new();

    [Inject] private IServiceProvider PaletteServices { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (PaletteServices.GetService<IColorPaletteProvider>() is { } provider)
            themePalette = await provider.GetColorPalette() ?? new();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "editor-for-color");
        builder.AddAttribute(1, "class", CssClass);
        foreach (var color in themePalette)
        {
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "class", string.Equals(color.WebCode, Value, StringComparison.OrdinalIgnoreCase) ? "color-swatch selected" : "color-swatch");
            builder.AddAttribute(5, "title", color.Name);
            builder.AddAttribute(6, "aria-label", color.Name);
            builder.AddAttribute(7, "style", $"background-color:{color.WebCode}");
            builder.AddAttribute(8, "disabled", Disabled);
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleValueChanged(color.WebCode)));
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
