// Stand-in for SkiaSharp.Views.Blazor (not served here): what SKCanvasView hands to its paint callback.
namespace SkiaSharp.Views.Blazor;

public class SKPaintSurfaceEventArgs(SKSurface surface) : EventArgs
{
    public SKSurface Surface { get; } = surface;
}
