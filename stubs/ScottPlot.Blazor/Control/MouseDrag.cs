// Stand-in for ScottPlot.Control (in early ScottPlot 5.0, not in 5.1.59): a drag from one pixel to another, with the limits it started from.
namespace ScottPlot.Control;

public class MouseDrag
{
    private readonly List<(IAxis Axis, double Min, double Max)> _startLimits;

    internal MouseDrag(Pixel from, Pixel to, List<(IAxis Axis, double Min, double Max)> startLimits)
    {
        From = from;
        To = to;
        _startLimits = startLimits;
    }

    public Pixel From { get; }

    public Pixel To { get; }

    internal static List<(IAxis Axis, double Min, double Max)> Capture(Plot plot) =>
        plot.Axes.GetAxes().Select(a => (a, a.Min, a.Max)).ToList();

    /// <summary>Puts every axis back where it was when the drag began.</summary>
    internal void RestoreStartLimits()
    {
        foreach (var (axis, min, max) in _startLimits)
            axis.Range.Set(min, max);
    }
}
