using NodaTime;
using ScottPlot;
using ScottPlot.Plottables;
using ScottPlot.TickGenerators;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting.Layout;

namespace SyriTec.DataViewer.Plotting;

/// <summary>
/// Alarm counts over time: one stacked bar per time bucket, one segment per priority (most severe at
/// the bottom) in the priority's colour, on the same date axis and layout as the series plots.
/// </summary>
public class EventsPlotter
{
    /// <summary>Share of a bucket's width its bar fills.</summary>
    private const double BarFill = 0.9;

    public void StyleAxes(Plot plot, Theme theme, bool isMobile)
    {
        PlotStyling.StyleAxes(plot, theme, isMobile);
        var left = plot.Axes.Left;
        var foreground = PlotStyling.Foreground(theme);
        left.TickGenerator = new NumericAutomatic { IntegerTicksOnly = true };
        left.TickLabelStyle.ForeColor = foreground;
        left.TickLabelStyle.FontSize = PlotLayout.GetFontSize(isMobile);
        left.MajorTickStyle.Color = foreground;
        left.MinorTickStyle.Color = foreground;
        left.Label.Text = isMobile ? string.Empty : "Alarms";
        left.Label.ForeColor = foreground;
        left.Label.Bold = false;
        left.Label.FontSize = PlotLayout.GetFontSize(isMobile) + 1;
        plot.Axes.Right.TickGenerator = new EmptyTickGenerator();
        plot.Axes.Right.Label.Text = string.Empty;
    }

    public void StylePlot(Plot plot, DateTime start, DateTime end, DateTimeZone zone, DateTime? implantDate,
        DateTimeZone? implantZone, Theme theme, bool isMobile)
    {
        PlotStyling.SetDateAxis(plot, start, end, zone, isMobile);
        StyleAxes(plot, theme, isMobile);
        PlotStyling.SetLayout(plot, isMobile);
        PlotStyling.MarkImplantDate(plot, implantDate, implantZone);
    }

    /// <summary>Replaces the bars with <paramref name="points"/> (buckets [StartDate, EndDate), UTC).</summary>
    public void PlotBarChart(Plot plot, List<AlarmPriorityPlotDataPoint> points, DateTime start, DateTime end, DateTimeZone zone,
        DateTime? implantDate, DateTimeZone? implantZone, Theme theme, bool isMobile)
    {
        foreach (var old in plot.GetPlottables().Where(p => p is not VerticalLine).ToList())
            plot.Remove(old);

        var bars = new List<Bar>();
        foreach (var bucket in points.Where(p => p.Count > 0).GroupBy(p => (p.StartDate, p.EndDate)))
        {
            var from = bucket.Key.StartDate.ToOADate();
            var to = bucket.Key.EndDate > bucket.Key.StartDate ? bucket.Key.EndDate.ToOADate() : from + 1.0 / 24;
            double stacked = 0;
            foreach (var priority in bucket.GroupBy(p => p.AlarmPriority).OrderBy(g => g.Key))
            {
                var count = priority.Sum(p => p.Count);
                var color = priority.Key.GetThemedColor().ToScottPlot();
                bars.Add(new Bar
                {
                    Position = (from + to) / 2,
                    Size = (to - from) * BarFill,
                    ValueBase = stacked,
                    Value = stacked + count,
                    FillColor = color,
                    LineColor = color,
                    LineWidth = 0,
                });
                stacked += count;
            }
        }
        if (bars.Count > 0)
            plot.Add.Bars(bars);

        PlotStyling.SetDateAxis(plot, start, end, zone);
        PlotStyling.MarkImplantDate(plot, implantDate, implantZone);
    }

    /// <summary>
    /// Date range and implant marker; with <paramref name="reset"/> also the count axis, from zero to
    /// the tallest bar in the date range (at least 1) plus a margin.
    /// </summary>
    public void Scale(Plot plot, DateTime start, DateTime end, DateTimeZone zone, DateTime? implantDate,
        DateTimeZone? implantZone, bool reset = true)
    {
        PlotStyling.SetDateAxis(plot, start, end, zone);
        PlotStyling.MarkImplantDate(plot, implantDate, implantZone);
        if (!reset)
            return;
        var (from, to) = (start.ToOADate(), end.ToOADate());
        var tallest = plot.GetPlottables<BarPlot>()
            .SelectMany(p => p.Bars)
            .Where(b => b.Position + b.Size / 2 >= from && b.Position - b.Size / 2 <= to)
            .Select(b => b.Value)
            .DefaultIfEmpty(0)
            .Max();
        plot.Axes.SetLimitsY(0, Math.Max(1, tallest) * 1.15, plot.Axes.Left);
    }
}
