using NodaTime;
using ScottPlot;
using ScottPlot.Plottables;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting.Layout;

namespace SyriTec.DataViewer.Plotting;

/// <summary>What the series and events plots share: theme colours, fixed layout, the zoned date axis and the implant marker.</summary>
internal static class PlotStyling
{
    private static readonly Color ImplantColor = Color.FromHex("#00897B");

    public static Color Foreground(Theme theme) => Color.FromHex(theme == Theme.Dark ? "#DEE2E6" : "#343A40");

    public static Color ToScottPlot(this System.Drawing.Color color) => new(color.R, color.G, color.B, color.A);

    public static void StyleAxes(Plot plot, Theme theme, bool isMobile)
    {
        var dark = theme == Theme.Dark;
        plot.FigureBackground.Color = Color.FromHex(dark ? "#212529" : "#FFFFFF");
        plot.DataBackground.Color = Color.FromHex(dark ? "#2B3035" : "#FFFFFF");
        plot.Grid.MajorLineColor = Color.FromHex(dark ? "#3D434A" : "#E9ECEF");
        plot.Axes.Bottom.FrameLineStyle.Color = Foreground(theme);
        plot.Axes.Bottom.MajorTickStyle.Color = Foreground(theme);
        plot.Axes.Bottom.MinorTickStyle.Color = Foreground(theme);
        plot.Axes.Bottom.TickLabelStyle.ForeColor = Foreground(theme);
        plot.Axes.Bottom.TickLabelStyle.FontSize = PlotLayout.GetFontSize(isMobile);
        if (plot.Axes.Bottom.TickGenerator is ZonedDateTickGenerator dates)
            dates.TickSpacing = PlotLayout.GetTickSpacing(isMobile);
        foreach (var axis in new IAxis[] { plot.Axes.Left, plot.Axes.Right, plot.Axes.Top })
            axis.FrameLineStyle.Color = Foreground(theme);
    }

    /// <summary>Fixed padding (see <see cref="PlotLayout"/>), with room for the given number of vertical axes per side.</summary>
    public static void SetLayout(Plot plot, bool isMobile, int leftAxes = 1, int rightAxes = 1)
    {
        var width = PlotLayout.GetAxisWidth(isMobile);
        plot.Layout.Fixed(new PixelPadding(
            width * Math.Max(1, leftAxes), width * Math.Max(1, rightAxes),
            PlotLayout.GetBottomAxisHeight(isMobile), PlotLayout.TopPadding));
    }

    /// <summary>Bottom axis: UTC OLE dates shown in <paramref name="zone"/>; range start..end.</summary>
    public static void SetDateAxis(Plot plot, DateTime start, DateTime end, DateTimeZone zone, bool? isMobile = null)
    {
        if (plot.Axes.Bottom.TickGenerator is ZonedDateTickGenerator dates)
            dates.Zone = zone ?? DateTimeZone.Utc;
        else
            plot.Axes.Bottom.TickGenerator = new ZonedDateTickGenerator(zone ?? DateTimeZone.Utc, PlotLayout.GetTickSpacing(isMobile ?? false));
        if (end > start)
            plot.Axes.SetLimitsX(start.ToOADate(), end.ToOADate(), plot.Axes.Bottom);
    }

    /// <summary>
    /// A dashed line at the implant date: a wall-clock value read in <paramref name="implantZone"/>
    /// (UTC when null). Replaces any earlier marker; none without a date.
    /// </summary>
    public static void MarkImplantDate(Plot plot, DateTime? implantDate, DateTimeZone? implantZone)
    {
        foreach (var old in plot.GetPlottables<VerticalLine>().ToList())
            plot.Remove(old);
        if (implantDate is not { } date)
            return;
        var line = plot.Add.VerticalLine(date.ToTimeZone(DateTimeZone.Utc, implantZone).ToOADate(), 1.5f, ImplantColor, LinePattern.Dashed);
        line.Text = "Implant";
        line.LabelOppositeAxis = true;
        line.LabelFontSize = 10;
        line.LabelBackgroundColor = ImplantColor;
        line.LabelFontColor = Colors.White;
    }
}
