// Stand-in for Breezer.Web.UI (not served here): the browser window's inner size and resize notifications.
using System.Drawing;
using Breezer.Web.UI.Interop;
using Microsoft.JSInterop;

namespace Breezer.Web.UI.WindowUtilities;

public class WindowResizeEventArgs : EventArgs
{
    public Size WindowSize { get; init; }
}

/// <summary>Scoped (one per circuit). Listens to the window's resize event while it has handlers.</summary>
public sealed class WindowSizeService : IAsyncDisposable
{
    private readonly IJSRuntime _js;
    private DotNetObjectReference<WindowSizeService> _self;
    private EventHandler<WindowResizeEventArgs> _handlers;
    private bool _listening;

    public WindowSizeService(IJSRuntime js) => _js = js;

    public void AddResizeEventHandler(EventHandler<WindowResizeEventArgs> handler)
    {
        _handlers += handler;
        _ = Listen();
    }

    public void RemoveResizeEventHandler(EventHandler<WindowResizeEventArgs> handler) => _handlers -= handler;

    /// <summary>The window's inner size; empty when JS is unavailable (e.g. while prerendering).</summary>
    public async Task<Size> GetInnerWindowSize()
    {
        try
        {
            var module = await BreezerJs.Module(_js);
            var size = await module.InvokeAsync<JsSize>("innerSize");
            _ = Listen();
            return new Size((int)size.Width, (int)size.Height);
        }
        catch (Exception)
        {
            return Size.Empty;
        }
    }

    [JSInvokable]
    public void OnResize(double width, double height) =>
        _handlers?.Invoke(this, new WindowResizeEventArgs { WindowSize = new Size((int)width, (int)height) });

    private async Task Listen()
    {
        if (_listening || _handlers == null)
            return;
        _listening = true;
        try
        {
            var module = await BreezerJs.Module(_js);
            _self ??= DotNetObjectReference.Create(this);
            await module.InvokeVoidAsync("watchResize", _self);
        }
        catch (Exception)
        {
            _listening = false;
        }
    }

    public async ValueTask DisposeAsync()
    {
        try
        {
            if (_listening)
                await (await BreezerJs.Module(_js)).InvokeVoidAsync("unwatchResize");
        }
        catch (Exception)
        {
        }
        _self?.Dispose();
    }

    private sealed class JsSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
