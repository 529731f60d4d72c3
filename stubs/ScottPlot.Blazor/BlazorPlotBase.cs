// Stand-in for ScottPlot.Blazor (not served here): base of the UI's BlazorPlot, with pointer, wheel and key interaction.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ScottPlot.Control;

namespace ScottPlot.Blazor;

/// <summary>
/// Holds the <see cref="Plot"/> and turns DOM input into <see cref="Interaction"/> actions: left drag pans,
/// Ctrl+wheel zooms (a JS listener on <see cref="Element"/>), a plain wheel shows the Ctrl hint for a moment,
/// arrow keys pan. Each input also raises its Handler* event. Derived classes render the markup and bind
/// the DOM events to the On* methods.
/// </summary>
public abstract class BlazorPlotBase : ComponentBase, IPlotControl, IAsyncDisposable
{
    private static readonly TimeSpan CtrlMessageTime = TimeSpan.FromSeconds(2);
    private DotNetObjectReference<BlazorPlotBase> _self;
    private IJSObjectReference _module;
    private int _ctrlMessageVersion;

    protected BlazorPlotBase() => Interaction = new Interaction(this);

    [Inject] private IJSRuntime JS { get; set; }

    [Parameter] public string Style { get; set; } = string.Empty;

    [Parameter] public bool EnableRenderLoop { get; set; }

    public Plot Plot { get; private set; } = new();

    public Interaction Interaction { get; }

    /// <summary>The element that takes the input (captured by the derived markup).</summary>
    public ElementReference Element { get; set; }

    /// <summary>True for a moment after a wheel without Ctrl.</summary>
    public bool ShowCtrlMessage { get; private set; }

    public event EventHandler<PointerEventArgs> HandlerPointerMoved;
    public event EventHandler<PointerEventArgs> HandlerPointerPressed;
    public event EventHandler<PointerEventArgs> HandlerPointerReleased;
    public event EventHandler<PointerEventArgs> HandlerPointerEnter;
    public event EventHandler<PointerEventArgs> HandlerPointerLeave;
    public event EventHandler<WheelEventArgs> HandlerPointerWheelChanged;

    public abstract void Refresh();

    public Pixel CoordinateToPixel(PointerEventArgs e) => new((float)e.OffsetX, (float)e.OffsetY);

    public void OnPointerPressed(PointerEventArgs e)
    {
        if (e.Button == 0)
            Interaction.LeftPressed(CoordinateToPixel(e));
        HandlerPointerPressed?.Invoke(this, e);
    }

    public void OnPointerMoved(PointerEventArgs e)
    {
        Interaction.Moved(CoordinateToPixel(e), (e.Buttons & 1) != 0);
        HandlerPointerMoved?.Invoke(this, e);
    }

    public void OnPointerReleased(PointerEventArgs e)
    {
        Interaction.Released(CoordinateToPixel(e));
        HandlerPointerReleased?.Invoke(this, e);
    }

    public void OnPointerEnter(PointerEventArgs e) => HandlerPointerEnter?.Invoke(this, e);

    public void OnPointerLeave(PointerEventArgs e) => HandlerPointerLeave?.Invoke(this, e);

    public void OnDoubleTapped(MouseEventArgs e) { }

    public void OnKeyDown(KeyboardEventArgs e) => Interaction.KeyDown(e.Key);

    public void OnKeyUp(KeyboardEventArgs e) { }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;
        try
        {
            _self = DotNetObjectReference.Create(this);
            _module = await JS.InvokeAsync<IJSObjectReference>("import", "./_content/ScottPlot.Blazor/plotWheel.js");
            await _module.InvokeVoidAsync("listen", Element, _self);
        }
        catch (Exception)
        {
            // No JS here (prerendering, tests, a closed circuit): no wheel input.
        }
    }

    [JSInvokable]
    public Task OnCtrlWheel(WheelEventArgs e)
    {
        Interaction.Wheel(new Pixel((float)e.OffsetX, (float)e.OffsetY), e.DeltaY);
        HandlerPointerWheelChanged?.Invoke(this, e);
        return Task.CompletedTask;
    }

    [JSInvokable]
    public async Task OnPlainWheel()
    {
        var version = ++_ctrlMessageVersion;
        ShowCtrlMessage = true;
        StateHasChanged();
        await Task.Delay(CtrlMessageTime);
        if (version != _ctrlMessageVersion)
            return;
        ShowCtrlMessage = false;
        StateHasChanged();
    }

    /// <summary>Also runs a derived class's IDisposable.Dispose: Blazor calls only DisposeAsync when both exist.</summary>
    public async ValueTask DisposeAsync()
    {
        (this as IDisposable)?.Dispose();
        _self?.Dispose();
        if (_module == null)
            return;
        try
        {
            await _module.InvokeVoidAsync("unlisten", Element);
            await _module.DisposeAsync();
        }
        catch (JSDisconnectedException) { }
    }

    // The rest of ScottPlot 5.1's IPlotControl; this control uses none of it.
    IMultiplot IPlotControl.Multiplot { get; set; }
    Interactivity.UserInputProcessor IPlotControl.UserInputProcessor => null;
    IPlotMenu IPlotControl.Menu { get; set; }
    SkiaSharp.GRContext IPlotControl.GRContext => null;
    float IPlotControl.DisplayScale { get; set; } = 1;
    float IPlotControl.DetectDisplayScale() => 1;
    void IPlotControl.ShowContextMenu(Pixel position) { }
    void IPlotControl.SetCursor(Cursor cursor) { }
    void IPlotControl.Reset() => Plot = new Plot();
    void IPlotControl.Reset(Plot plot) => Plot = plot;
}
