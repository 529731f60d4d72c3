/*
 * Draws a ScottPlot Plot inside a Blazor component by hosting a SkiaSharp SKCanvasView and
 * rendering onto the canvas it supplies. A focusable div wraps the canvas, forwards pointer,
 * double-click and key events to handlers this class does not declare, and shows a
 * GraphScrollMessage driven by ShowCtrlMessage. Refresh invalidates the captured view, and
 * SkiaSharp then calls OnPaintSurface to redraw the plot at the canvas's current size.
 */
using SyriTec.DataViewer.Plotting;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using ScottPlot;
using SkiaSharp.Views.Blazor;

namespace ScottPlot.Blazor;

/// <summary>
/// Drop-in replacement for ScottPlot's Blazor "BlazorPlot" that uses SkiaSharp's SKSurface
/// instead of ScottPlot's FromPixels(). This can be compiled for web WASM (not supported 
/// by ScottPlot's FromPixels).
/// </summary>
[Microsoft.AspNetCore.Authorization.Authorize]
public class BlazorPlot : BlazorPlotBase
{
    // replace ScottPlot's FromPixels with a SkiaSharp SKSurface
    protected SKCanvasView SKView { get; set; } = new SKCanvasView();

    // render canvas using data from Plot object
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The numbers are fixed sequence positions Blazor uses to diff renders; they must stay
        // constant and increasing, so adding an attribute means renumbering those after it.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", Style);
        // tabindex 0 lets the div take keyboard focus, which the key handlers need in order to
        // receive keys.
        builder.AddAttribute(2, "tabindex", "0");
        builder.AddAttribute(3, "onpointerdown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerPressed));
        builder.AddAttribute(4, "onpointermove", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerMoved));
        builder.AddAttribute(5, "onpointerup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.PointerEventArgs>(this, OnPointerReleased));
        builder.AddAttribute(6, "ondblclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnDoubleTapped));
        builder.AddAttribute(7, "onkeydown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, OnKeyDown));
        builder.AddAttribute(8, "onkeyup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, OnKeyUp));
        builder.AddElementReferenceCapture(9, __value => { Element = __value; });
        builder.OpenComponent<GraphScrollMessage>(10);
        builder.AddAttribute(11, "Visible", ShowCtrlMessage);
        builder.CloseComponent();
        builder.AddMarkupContent(12, "\r\n    ");
        builder.OpenComponent<SKCanvasView>(13);
        builder.AddAttribute(14, "style", "width:inherit; height:inherit;");
        builder.AddAttribute(15, "OnPaintSurface", (Action<SKPaintSurfaceEventArgs>)(OnPaintSurface));
        // With pixel scaling ignored, the canvas is sized in CSS pixels instead of being
        // multiplied by the device pixel ratio.
        builder.AddAttribute(16, "IgnorePixelScaling", true);
        builder.AddAttribute(17, "EnableRenderLoop", EnableRenderLoop);
        // Replaces the initial SKView with the instance actually rendered, so Refresh invalidates
        // the visible canvas.
        builder.AddComponentReferenceCapture(18, v => SKView = (SKCanvasView)v);
        builder.CloseComponent();
        builder.CloseElement();
    }

    // replace ScottPlot's FromPixels with a SkiaSharp SKSurface
    public void OnPaintSurface(SKPaintSurfaceEventArgs e)
    {
        // Size comes from the clip bounds truncated to int, so a 640.6 by 400.9 clip renders at
        // 640 by 400.
        Plot.Render(e.Surface.Canvas,
            (int)e.Surface.Canvas.LocalClipBounds.Width,
            (int)e.Surface.Canvas.LocalClipBounds.Height);
    }

    // instruct the canvas to re-use OnPaintSurface to re-draw
    public override void Refresh() => SKView.Invalidate();
}
