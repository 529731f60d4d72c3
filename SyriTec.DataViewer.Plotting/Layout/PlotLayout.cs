namespace SyriTec.DataViewer.Plotting.Layout;

/// <summary>
/// Pixel sizes of every plot (CSS pixels). The data area sits inside fixed padding, so HTML overlays
/// and the vertical zoom strips line up with it: a top margin, the date axis below, and one
/// <see cref="GetAxisWidth"/> per vertical axis at each side (at least one, so stacked plots align).
/// </summary>
public static class PlotLayout
{
    public const double Height = 400;
    public const double CompactHeight = 250;
    public const double MobileHeight = 300;
    public const double MobileCompactHeight = 220;
    public const double EventsHeight = 150;

    public const float TopPadding = 20;

    /// <summary>Date axis: two lines of tick labels (time, then date where it changes).</summary>
    public static float GetBottomAxisHeight(bool isMobile) => isMobile ? 40 : 46;

    public static float GetAxisWidth(bool isMobile) => isMobile ? 46 : 64;

    public static float GetFontSize(bool isMobile) => isMobile ? 10 : 12;

    /// <summary>Roughly one date tick per this many pixels of width.</summary>
    public static float GetTickSpacing(bool isMobile) => isMobile ? 70 : 100;
}
