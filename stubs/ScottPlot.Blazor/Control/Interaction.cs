// Stand-in for ScottPlot.Control (in early ScottPlot 5.0, not in 5.1.59): turns pointer, wheel and key input into PlotActions.
namespace ScottPlot.Control;

public class Interaction(IPlotControl control)
{
    /// <summary>A press must move this far (px) before it counts as a drag, so clicks never pan.</summary>
    private const float MinimumDragDistance = 5;

    private Pixel? _pressedAt;
    private List<(IAxis Axis, double Min, double Max)> _pressedLimits;
    private bool _dragging;

    public PlotActions Actions { get; set; } = new();

    internal void LeftPressed(Pixel pixel)
    {
        _pressedAt = pixel;
        _pressedLimits = MouseDrag.Capture(control.Plot);
        _dragging = false;
    }

    internal void Moved(Pixel pixel, bool leftHeld)
    {
        if (_pressedAt is not { } from)
            return;
        if (!leftHeld)
        {
            Released(pixel);
            return;
        }
        if (!_dragging && Math.Abs(pixel.X - from.X) < MinimumDragDistance && Math.Abs(pixel.Y - from.Y) < MinimumDragDistance)
            return;
        _dragging = true;
        Actions.DragPan?.Invoke(control, new MouseDrag(from, pixel, _pressedLimits), new LockedAxes(false, false));
        control.Refresh();
    }

    internal void Released(Pixel pixel)
    {
        _pressedAt = null;
        _dragging = false;
    }

    internal void Wheel(Pixel pixel, double deltaY)
    {
        var zoom = deltaY < 0 ? Actions.ZoomIn : Actions.ZoomOut;
        zoom?.Invoke(control, pixel, new LockedAxes(false, false));
        control.Refresh();
    }

    internal void KeyDown(string key)
    {
        var pan = key switch { "ArrowLeft" => Actions.PanLeft, "ArrowRight" => Actions.PanRight, _ => null };
        if (pan == null)
            return;
        pan(control);
        control.Refresh();
    }
}
