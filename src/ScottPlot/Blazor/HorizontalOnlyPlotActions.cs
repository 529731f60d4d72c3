/*
 * Plot actions that keep zooming and drag-panning to the horizontal axis, with the vertical axis
 * locked, while key panning uses the standard actions.
 */
using ScottPlot.Control;
using System;

namespace ScottPlot.Blazor
{
    public class HorizontalOnlyPlotActions : PlotActions
    {

        public HorizontalOnlyPlotActions()
        {
            ZoomIn = HorizontalZoomIn;
            ZoomOut = HorizontalZoomOut;
            DragPan = HorizontalDragPan;
            PanLeft = StandardActions.PanLeft;
            PanRight = StandardActions.PanRight;

        }

        public event EventHandler OnDrag;

        public static void HorizontalZoomIn(ScottPlot.IPlotControl control, Pixel pixel, LockedAxes locked)
        {
            // LockedAxes(false, true) locks only Y. The caller's locked argument is replaced, so X
            // can never be locked here.
            StandardActions.ZoomIn(control, pixel, new LockedAxes(false, true));
        }

        public static void HorizontalZoomOut(ScottPlot.IPlotControl control, Pixel pixel, LockedAxes locked)
        {
            StandardActions.ZoomOut(control, pixel, new LockedAxes(false, true));
        }

        public void HorizontalDragPan(ScottPlot.IPlotControl control, MouseDrag drag, LockedAxes locked)
        {
            StandardActions.DragPan(control, drag, new LockedAxes(false, true));
            // Raised after the pan so handlers read the new limits; zooming does not raise it.
            OnDrag?.Invoke(this, EventArgs.Empty);
        }



    }
}
