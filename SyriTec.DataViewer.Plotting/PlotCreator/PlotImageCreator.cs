/*
 * Renders a series plot or an events plot to PNG bytes by running a plotter's calls on a new
 * ScottPlot Plot in a fixed order: style, add data, then scale. The false flags select the desktop
 * layout, fonts and tick spacing. Width and height set the image size.
 */
using NodaTime;
using ScottPlot;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Plotting.PlotCreator;

/// <summary>Renders the same plots as the UI to PNG images (e.g. for a report document), at a size in pixels.</summary>
public static class PlotImageCreator
{
    public static byte[] CreateSeriesPlot(Dictionary<DataPlotSeriesModel, BulkDataResult> data, DateTime start, DateTime end,
        DateTimeZone zone, DateTime? implantDate, DateTimeZone? implantZone, int width, int height, Theme theme = Theme.Light)
    {
        var plotter = new SeriesPlotter();
        var plot = new Plot();
        var axes = new List<AxisInfo>();
        plotter.StylePlot(plot, start, end, zone, implantDate, implantZone, theme, false);
        plotter.PlotScatter(plot, data, axes, theme, false);
        // Scale must run after PlotScatter, because PlotScatter fills each AxisInfo's DataRange
        // and Scale builds the vertical ranges from it. Any continuous series keeps the margin at
        // 5% of the range, with no half-unit minimum.
        plotter.Scale(plot, start, end, zone, implantDate, implantZone, axes, data.Values.Any(d => d.DataType == DataSeriesType.Continuous));
        return plot.GetImageBytes(width, height, ImageFormat.Png);
    }

    public static byte[] CreateEventsPlot(List<AlarmPriorityPlotDataPoint> points, DateTime start, DateTime end,
        DateTimeZone zone, DateTime? implantDate, DateTimeZone? implantZone, int width, int height, Theme theme = Theme.Light)
    {
        var plotter = new EventsPlotter();
        var plot = new Plot();
        plotter.StylePlot(plot, start, end, zone, implantDate, implantZone, theme, false);
        plotter.PlotBarChart(plot, points, start, end, zone, implantDate, implantZone, theme, false);
        plotter.Scale(plot, start, end, zone, implantDate, implantZone);
        return plot.GetImageBytes(width, height, ImageFormat.Png);
    }
}
