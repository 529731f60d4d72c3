// Stand-in for ScottPlot.Control (in early ScottPlot 5.0, not in 5.1.59): the default gesture actions, on 5.1.59's axis manager.
namespace ScottPlot.Control;

public static class StandardActions
{
    private const double ZoomFactor = 1.15;
    private const double PanFraction = 0.1;

    public static void ZoomIn(IPlotControl control, Pixel pixel, LockedAxes locked) => Zoom(control, pixel, ZoomFactor, locked);

    public static void ZoomOut(IPlotControl control, Pixel pixel, LockedAxes locked) => Zoom(control, pixel, 1 / ZoomFactor, locked);

    /// <summary>Pans from the limits the drag started with, so the point under the pointer follows it.</summary>
    public static void DragPan(IPlotControl control, MouseDrag drag, LockedAxes locked)
    {
        drag.RestoreStartLimits();
        var to = new Pixel(locked.X ? drag.From.X : drag.To.X, locked.Y ? drag.From.Y : drag.To.Y);
        control.Plot.Axes.Pan(drag.From, to);
    }

    public static void PanLeft(IPlotControl control) => PanX(control, -PanFraction);

    public static void PanRight(IPlotControl control) => PanX(control, PanFraction);

    private static void Zoom(IPlotControl control, Pixel pixel, double factor, LockedAxes locked) =>
        control.Plot.Axes.Zoom(pixel, locked.X ? 1 : factor, locked.Y ? 1 : factor);

    private static void PanX(IPlotControl control, double fraction)
    {
        var bottom = control.Plot.Axes.Bottom;
        var shift = (bottom.Max - bottom.Min) * fraction;
        control.Plot.Axes.SetLimitsX(bottom.Min + shift, bottom.Max + shift);
    }
}
