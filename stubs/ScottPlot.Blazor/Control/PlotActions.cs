// Stand-in for ScottPlot.Control (in early ScottPlot 5.0, not in 5.1.59): what each user gesture does to the plot.
namespace ScottPlot.Control;

public class PlotActions
{
    public Action<IPlotControl, Pixel, LockedAxes> ZoomIn { get; set; } = StandardActions.ZoomIn;

    public Action<IPlotControl, Pixel, LockedAxes> ZoomOut { get; set; } = StandardActions.ZoomOut;

    public Action<IPlotControl, MouseDrag, LockedAxes> DragPan { get; set; } = StandardActions.DragPan;

    public Action<IPlotControl> PanLeft { get; set; } = StandardActions.PanLeft;

    public Action<IPlotControl> PanRight { get; set; } = StandardActions.PanRight;
}
