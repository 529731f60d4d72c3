/*
 * Keeps the current Theme and announces changes through ThemeChanged. It stores the theme's name
 * in browser localStorage under "theme", reading and writing through JavaScript eval.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Common.Enums;
using Breezer.DependencyInjection;
using Microsoft.JSInterop;

namespace SyriTec.DataViewer.Web.UI.Services;

public class ThemeManager
{
    [Inject] public IJSRuntime _jsRuntime { private get; init; }

    private const string storageKey = "theme";

    public Theme Theme { get; protected set; }
    public event EventHandler<Theme> ThemeChanged;

    /// <summary>
    /// Subscribers are notified before the write to storage is awaited.
    /// </summary>
    public async Task SetTheme(Theme theme)
    {
        Theme = theme;
        ThemeChanged?.Invoke(this, Theme);
        await SaveThemeToStorage();
    }

    public async Task LoadThemeFromStorage()
    {
        var themeText = await _jsRuntime.InvokeAsync<string>("eval", $"window.localStorage.getItem(\"{storageKey}\")");

        // A missing key or text that does not parse leaves Theme unchanged and raises no event.
        if (themeText != null && Enum.TryParse(themeText, out Theme theme))
        {
            Console.WriteLine($"Loaded theme {theme}.");
            Theme = theme;
            ThemeChanged?.Invoke(this, Theme);
        }
    }

    private async Task SaveThemeToStorage()
    {
        var themeText = Theme.ToString();
        // Stores the enum name, which is what LoadThemeFromStorage parses back.
        await _jsRuntime.InvokeVoidAsync("eval", $"window.localStorage.setItem(\"{storageKey}\", \"{themeText}\")");
    }
}
