using SyriTec.DataViewer.Plotting.Layout;

namespace SyriTec.DataViewer.Plotting;

/// <summary>Heights (px) the UI gives a series plot and its data area; see <see cref="PlotLayout"/>.</summary>
public static class SyritecPlotterLayoutConstants
{
    public static double GetTotalHeight(bool isMobile, bool compact) => (isMobile, compact) switch
    {
        (false, false) => PlotLayout.Height,
        (false, true) => PlotLayout.CompactHeight,
        (true, false) => PlotLayout.MobileHeight,
        (true, true) => PlotLayout.MobileCompactHeight,
    };

    public static int GetDrawingSurfaceHeight(bool isMobile, bool compact) =>
        (int)(GetTotalHeight(isMobile, compact) - PlotLayout.TopPadding - PlotLayout.GetBottomAxisHeight(isMobile));
}
