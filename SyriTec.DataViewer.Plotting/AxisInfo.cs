using ScottPlot;

namespace SyriTec.DataViewer.Plotting;

/// <summary>
/// One vertical axis of a series plot (one per series). Setting <see cref="Min"/> or <see cref="Max"/>
/// overrides the axis range at once and keeps it across redraws until <see cref="ClearSelectedRange"/>,
/// which puts back the range <see cref="SeriesPlotter.Scale(Plot, DateTime, DateTime, NodaTime.DateTimeZone, DateTime?, NodaTime.DateTimeZone?, List{AxisInfo}, bool)"/>
/// worked out from the data. Kept by reference: the plotter reuses an instance for the same series.
/// </summary>
public class AxisInfo
{
    private double _min, _max;

    internal AxisInfo(Guid seriesId) => SeriesId = seriesId;

    internal Guid SeriesId { get; }

    public IAxis Axis { get; internal set; }

    public string Name { get; internal set; }

    public bool IsLeft { get; internal set; }

    public bool HasOverriddenRange { get; private set; }

    public double Min
    {
        get => HasOverriddenRange ? _min : Axis.Min;
        set => Override(value, HasOverriddenRange ? _max : Axis.Max);
    }

    public double Max
    {
        get => HasOverriddenRange ? _max : Axis.Max;
        set => Override(HasOverriddenRange ? _min : Axis.Min, value);
    }

    /// <summary>Smallest and largest plotted value (NaN when the series has none).</summary>
    internal (double Min, double Max) DataRange { get; set; } = (double.NaN, double.NaN);

    /// <summary>The range from the data, set by Scale.</summary>
    internal (double Min, double Max) DefaultRange { get; set; } = (0, 1);

    public void ClearSelectedRange()
    {
        HasOverriddenRange = false;
        Apply();
    }

    /// <summary>Sets the axis to the override, or else to the default range.</summary>
    internal void Apply()
    {
        var (min, max) = HasOverriddenRange ? (_min, _max) : DefaultRange;
        Axis?.Range.Set(min, max);
    }

    private void Override(double min, double max)
    {
        (_min, _max, HasOverriddenRange) = (min, max, true);
        Apply();
    }
}
