// Stand-in for SkiaSharp.Views.Blazor (not served here): paints on the server and shows the result as a PNG image.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace SkiaSharp.Views.Blazor;

/// <summary>
/// The UI runs in Interactive Server mode, so the surface lives on the server: the element's CSS size is
/// read by a small JS module, <see cref="OnPaintSurface"/> draws on an <see cref="SKSurface"/> of that
/// size, and the PNG is shown in an &lt;img&gt; filling the element. Without JS the size is 800x400.
/// </summary>
public class SKCanvasView : ComponentBase, IAsyncDisposable
{
    private const string ModulePath = "./_content/SkiaSharp.Views.Blazor/skCanvasView.js";
    private ElementReference _element;
    private IJSObjectReference _module;
    private DotNetObjectReference<SKCanvasView> _self;
    private double _width = 800, _height = 400, _scale = 1;
    private bool _initialized, _measured, _scheduled, _disposed;
    private string _src;

    [Inject] private IJSRuntime JS { get; set; }

    [Parameter] public Action<SKPaintSurfaceEventArgs> OnPaintSurface { get; set; }

    /// <summary>True: draw in CSS pixels (the canvas is scaled by the device pixel ratio).</summary>
    [Parameter] public bool IgnorePixelScaling { get; set; }

    /// <summary>Repaints continuously (about 20 frames a second here, since each frame travels as an image).</summary>
    [Parameter] public bool EnableRenderLoop { get; set; }

    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>Asks for a repaint; several calls in a row give one paint.</summary>
    public void Invalidate()
    {
        if (!_initialized || !_measured || _scheduled || _disposed)
            return;
        _scheduled = true;
        _ = InvokeAsync(async () =>
        {
            await Task.Yield();
            _scheduled = false;
            await PaintAndShow();
        });
    }

    protected override void OnInitialized() => _initialized = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddElementReferenceCapture(2, e => _element = e);
        if (_src != null)
        {
            builder.OpenElement(3, "img");
            builder.AddAttribute(4, "src", _src);
            builder.AddAttribute(5, "alt", "");
            builder.AddAttribute(6, "draggable", "false");
            // Pointer events go to the element itself, so offsets are relative to the drawing.
            builder.AddAttribute(7, "style", "display:block;width:100%;height:100%;pointer-events:none;user-select:none;");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;
        try
        {
            _module = await JS.InvokeAsync<IJSObjectReference>("import", ModulePath);
            _self = DotNetObjectReference.Create(this);
            SetSize(await _module.InvokeAsync<double[]>("observe", _element, _self));
        }
        catch (Exception)
        {
            // No JS here (prerendering, tests, a closed circuit): paint at the default size.
        }
        _measured = true;
        await PaintAndShow();
    }

    [JSInvokable]
    public Task OnResize(double width, double height, double pixelRatio)
    {
        SetSize([width, height, pixelRatio]);
        Invalidate();
        return Task.CompletedTask;
    }

    private void SetSize(double[] size)
    {
        // A hidden or not yet laid out element measures 0: keep the previous size.
        if (size is not { Length: 3 } || size[0] < 1 || size[1] < 1)
            return;
        (_width, _height, _scale) = (size[0], size[1], Math.Clamp(size[2], 1, 2));
    }

    private async Task PaintAndShow()
    {
        if (_disposed || OnPaintSurface == null)
            return;
        var scale = IgnorePixelScaling ? _scale : 1;
        var info = new SKImageInfo((int)Math.Ceiling(_width * scale), (int)Math.Ceiling(_height * scale));
        using (var surface = SKSurface.Create(info))
        {
            surface.Canvas.Clear(SKColors.Transparent);
            if (IgnorePixelScaling)
                surface.Canvas.Scale((float)scale);
            OnPaintSurface(new SKPaintSurfaceEventArgs(surface));
            surface.Canvas.Flush();
            using var image = surface.Snapshot();
            using var png = image.Encode(SKEncodedImageFormat.Png, 100);
            _src = "data:image/png;base64," + Convert.ToBase64String(png.AsSpan());
        }
        StateHasChanged();
        if (EnableRenderLoop)
        {
            await Task.Delay(50);
            Invalidate();
        }
    }

    public async ValueTask DisposeAsync()
    {
        _disposed = true;
        _self?.Dispose();
        if (_module == null)
            return;
        try
        {
            await _module.InvokeVoidAsync("unobserve", _element);
            await _module.DisposeAsync();
        }
        catch (JSDisconnectedException) { }
    }
}
