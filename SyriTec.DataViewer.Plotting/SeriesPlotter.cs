using NodaTime;
using ScottPlot;
using ScottPlot.Plottables;
using ScottPlot.TickGenerators;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting.Layout;

namespace SyriTec.DataViewer.Plotting;

/// <summary>
/// Draws data series over time: x is the UTC OLE Automation date (labelled in the report zone), and
/// each series has its own vertical axis in its colour, alternately left and right. Trend points
/// draw their mean (a Range series also a min–max band); realtime points draw their value. Points
/// without data leave a gap. Stateless: all state lives on the Plot and the AxisInfo list.
/// </summary>
public class SeriesPlotter
{
    private const float MarkerSize = 4;

    public void StyleAxes(Plot plot, Theme theme, bool isMobile)
    {
        PlotStyling.StyleAxes(plot, theme, isMobile);
        foreach (var axis in plot.Axes.GetYAxes())
        {
            axis.FrameLineStyle.Color = PlotStyling.Foreground(theme);
            axis.TickLabelStyle.FontSize = PlotLayout.GetFontSize(isMobile);
            axis.Label.FontSize = PlotLayout.GetFontSize(isMobile) + 1;
        }
    }

    public void StylePlot(Plot plot, DateTime start, DateTime end, DateTimeZone zone, DateTime? implantDate,
        DateTimeZone? implantZone, Theme theme, bool isMobile)
    {
        PlotStyling.SetDateAxis(plot, start, end, zone, isMobile);
        StyleAxes(plot, theme, isMobile);
        PlotStyling.SetLayout(plot, isMobile);
        PlotStyling.MarkImplantDate(plot, implantDate, implantZone);
    }

    /// <summary>
    /// Replaces the plotted series with <paramref name="data"/> and rebuilds <paramref name="axes"/>
    /// (one per series; an existing AxisInfo for the same series is kept, with its override).
    /// </summary>
    public void PlotScatter(Plot plot, Dictionary<DataPlotSeriesModel, BulkDataResult> data, List<AxisInfo> axes, Theme theme, bool isMobile)
    {
        foreach (var old in plot.GetPlottables().Where(p => p is not VerticalLine).ToList())
            plot.Remove(old);
        foreach (var extra in plot.Axes.GetYAxes().Where(a => a != plot.Axes.Left && a != plot.Axes.Right).ToList())
            plot.Axes.Remove(extra);

        // Series keep their axis position between draws; new ones come after.
        var ordered = data.Keys
            .Select((s, i) => (Series: s, Order: axes.FindIndex(a => a.SeriesId == s.Series.Id) is var at and >= 0 ? at : axes.Count + i))
            .OrderBy(s => s.Order).Select(s => s.Series).ToList();
        var previous = axes.ToDictionary(a => a.SeriesId);
        axes.Clear();
        HideAxis(plot.Axes.Left);
        HideAxis(plot.Axes.Right);

        for (var i = 0; i < ordered.Count; i++)
        {
            var series = ordered[i];
            var isLeft = i % 2 == 0;
            IYAxis axis = i switch
            {
                0 => plot.Axes.Left,
                1 => plot.Axes.Right,
                _ => isLeft ? plot.Axes.AddLeftAxis() : plot.Axes.AddRightAxis(),
            };
            var color = series.Color.GetThemedColor(theme).ToScottPlot();
            StyleSeriesAxis(axis, series, color, theme, isMobile);

            var info = previous.GetValueOrDefault(series.Series.Id) ?? new AxisInfo(series.Series.Id);
            info.Axis = axis;
            info.Name = series.Name;
            info.IsLeft = isLeft;
            info.DataRange = PlotSeries(plot, axis, series, data[series], color);
            axes.Add(info);
        }

        PlotStyling.SetLayout(plot, isMobile, (ordered.Count + 1) / 2, ordered.Count / 2);
    }

    /// <summary>Date range and implant marker only (the vertical axes stay as they are).</summary>
    public void Scale(Plot plot, DateTime start, DateTime end, DateTimeZone zone, DateTime? implantDate, DateTimeZone? implantZone)
    {
        PlotStyling.SetDateAxis(plot, start, end, zone);
        PlotStyling.MarkImplantDate(plot, implantDate, implantZone);
    }

    /// <summary>
    /// Date range, implant marker, and each vertical axis: its override, else the data range with a
    /// margin. With continuous data the margin is 5% of the range; a plot of only discrete data
    /// (states, settings) gets at least half a unit each side so the steps stay clear of the edges.
    /// </summary>
    public void Scale(Plot plot, DateTime start, DateTime end, DateTimeZone zone, DateTime? implantDate, DateTimeZone? implantZone,
        List<AxisInfo> axes, bool anyContinuous)
    {
        Scale(plot, start, end, zone, implantDate, implantZone);
        foreach (var info in axes)
        {
            info.DefaultRange = DefaultRange(info.DataRange, anyContinuous);
            info.Apply();
        }
    }

    private static (double Min, double Max) DefaultRange((double Min, double Max) data, bool anyContinuous)
    {
        if (double.IsNaN(data.Min))
            return (0, 1);
        var span = data.Max - data.Min;
        var margin = anyContinuous ? span * 0.05 : Math.Max(span * 0.05, 0.5);
        if (margin == 0)
            margin = Math.Max(Math.Abs(data.Max) * 0.05, 0.5);
        return (data.Min - margin, data.Max + margin);
    }

    private static void HideAxis(IYAxis axis)
    {
        axis.TickGenerator = new EmptyTickGenerator();
        axis.Label.Text = string.Empty;
    }

    private static void StyleSeriesAxis(IYAxis axis, DataPlotSeriesModel series, Color color, Theme theme, bool isMobile)
    {
        axis.TickGenerator = new NumericAutomatic();
        axis.Label.Text = isMobile && !string.IsNullOrEmpty(series.ShortName) ? series.ShortName : series.Name;
        axis.Label.ForeColor = color;
        axis.Label.Bold = false;
        axis.Label.FontSize = PlotLayout.GetFontSize(isMobile) + 1;
        axis.TickLabelStyle.ForeColor = color;
        axis.TickLabelStyle.FontSize = PlotLayout.GetFontSize(isMobile);
        axis.MajorTickStyle.Color = color;
        axis.MinorTickStyle.Color = color;
        axis.FrameLineStyle.Color = PlotStyling.Foreground(theme);
    }

    /// <summary>Adds the series' plottables on <paramref name="axis"/> and returns its value range.</summary>
    private static (double Min, double Max) PlotSeries(Plot plot, IYAxis axis, DataPlotSeriesModel series, BulkDataResult result, Color color)
    {
        var points = result.Values
            .Select(p => p switch
            {
                TrendDataPoint t when t.Weight > 0 && t.Mean.HasValue =>
                    (X: p.EventDate.ToOADate(), Low: (double)(t.Min ?? t.Mean.Value), Y: (double)t.Mean.Value, High: (double)(t.Max ?? t.Mean.Value), Valid: true),
                RealtimeDataPoint r when r.Value.HasValue =>
                    (X: p.EventDate.ToOADate(), Low: (double)r.Value.Value, Y: (double)r.Value.Value, High: (double)r.Value.Value, Valid: true),
                _ => (X: p.EventDate.ToOADate(), Low: double.NaN, Y: double.NaN, High: double.NaN, Valid: false),
            })
            .ToList();
        var valid = points.Where(p => p.Valid).ToList();
        if (valid.Count == 0)
            return (double.NaN, double.NaN);

        var band = series.DisplayType == TrendDisplayType.Range && result.Values.Any(p => p is TrendDataPoint);
        foreach (var run in Runs(points))
        {
            var xs = run.Select(p => p.X).ToArray();
            if (band && run.Count > 1)
            {
                var fill = plot.Add.FillY(xs, run.Select(p => p.Low).ToArray(), run.Select(p => p.High).ToArray());
                fill.FillColor = color.WithAlpha(0.25);
                fill.LineWidth = 0;
                fill.MarkerSize = 0;
                fill.Axes.XAxis = plot.Axes.Bottom;
                fill.Axes.YAxis = axis;
            }
            var ys = run.Select(p => p.Y).ToArray();
            if (series.DisplayType == TrendDisplayType.Step)
                (xs, ys) = Steps(xs, ys);
            var scatter = plot.Add.Scatter(xs, ys, color);
            var pointsOnly = series.DisplayType == TrendDisplayType.Points || run.Count == 1;
            scatter.LineWidth = pointsOnly ? 0 : 1.5f;
            scatter.MarkerSize = pointsOnly ? MarkerSize : 0;
            scatter.Axes.XAxis = plot.Axes.Bottom;
            scatter.Axes.YAxis = axis;
        }
        return (valid.Min(p => p.Low), valid.Max(p => p.High));
    }

    /// <summary>Consecutive points with data; a point without data ends a run.</summary>
    private static IEnumerable<List<(double X, double Low, double Y, double High, bool Valid)>> Runs(
        List<(double X, double Low, double Y, double High, bool Valid)> points)
    {
        var run = new List<(double X, double Low, double Y, double High, bool Valid)>();
        foreach (var p in points)
        {
            if (p.Valid)
            {
                run.Add(p);
                continue;
            }
            if (run.Count > 0)
                yield return run;
            run = [];
        }
        if (run.Count > 0)
            yield return run;
    }

    /// <summary>A step line: each value holds until the next point.</summary>
    private static (double[] Xs, double[] Ys) Steps(double[] xs, double[] ys)
    {
        var sx = new List<double>();
        var sy = new List<double>();
        for (var i = 0; i < xs.Length; i++)
        {
            sx.Add(xs[i]);
            sy.Add(ys[i]);
            if (i + 1 < xs.Length)
            {
                sx.Add(xs[i + 1]);
                sy.Add(ys[i]);
            }
        }
        return (sx.ToArray(), sy.ToArray());
    }
}
