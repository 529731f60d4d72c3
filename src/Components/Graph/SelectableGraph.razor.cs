/*
 * Extends the ScottPlot Blazor plot so the user can mark a time range on the chart, and draws that
 * range as an HTML overlay above the canvas. Pointer events from the base plot's handler events
 * are turned into a pixel position clamped to the data area and a date clamped to the bottom axis.
 * Both are passed to a GraphSelectState, which holds the selection. When that state raises
 * StateChanged the component re-renders the start and end lines, their date labels and a zoom
 * button that reports the range through OnZoomToRange. A window resize or any change of axis
 * limits clears the selection.
 */
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Utilities;
using BlazorPro.BlazorSize;
using Breezer.Web.UI.WindowUtilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NodaTime;
using ScottPlot;
using ScottPlot.Blazor;
using ScottPlot.Plottables;
using ScottPlot.Rendering;
using SkiaSharp.Views.Blazor;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

[Authorize]
public class SelectableGraph : BlazorPlot, IDisposable
{
    /// <summary>
    /// The state actually used: the cascaded GraphSelectState, or a private fallback when none
    /// cascades. It is assigned in OnParametersSet, which Blazor runs before the first render, so
    /// it is null until then.
    /// </summary>
    private GraphSelectState _state;

    [CascadingParameter]
    public SyriTec.DataViewer.Web.UI.Services.TimeZone.CascadingReportTimeZoneState cascadingReportTimeZoneState { get; set; }

    [CascadingParameter]
    public GraphSelectState GraphSelectState { get; set; }

    [Inject]
    public WindowSizeService _windowSizeService { get; set; }

    [Parameter]
    public EventCallback<DateRange> OnZoomToRange { get; set; }

    private string FirstLineStyle
    {
        // Placement comes from MinPosition, while ShowFirstLine gates visibility on StartPosition.
        get => GetLineStyle(_state.MinPosition, true);
    }

    private string LastLineStyle
    {
        get => GetLineStyle(_state.MaxPosition, false);
    }

    private bool ShowFirstLine
    {
        get => _state.StartPosition.HasValue;
    }

    private bool ShowLastLine
    {
        get => _state.EndPosition.HasValue;
    }

    /// <summary>
    /// Converts the value to the report time zone and formats it as day, abbreviated month and year
    /// plus the long time string. Null gives an empty string, so a missing date shows a blank
    /// label.
    /// </summary>
    private string FormatDateTime(DateTime? dateTime)
    {
        return dateTime switch
        {
            null => "",
            _ => dateTime.Value.ToTimeZone(cascadingReportTimeZoneState.TimeZone).ToString("d MMM yyyy") + " " +
                 dateTime.Value.ToTimeZone(cascadingReportTimeZoneState.TimeZone).ToLongTimeString()
        };
    }


    /// <summary>
    /// While a range is shown, the first line becomes a block from the overlay's left edge to the
    /// position, and the last line spans from the position to the right edge. Otherwise it is a
    /// plain line at the position. For example, 120 with left set gives "left: 0; width: 120px".
    /// Invariant formatting keeps 120.5 as "120.5px" in any culture.
    /// </summary>
    private string GetLineStyle(float? position, bool left)
    {
        if (_state.ShowingRange)
        {
            if (left)
            {
                return FormattableString.Invariant($"left: 0; width: {position}px");
            }
            else
            {
                return FormattableString.Invariant($"right: 0; left: {position}px");
            }
        }

        return FormattableString.Invariant($"left: {position}px;");
    }

    private string OverlayStyles
    {
        get
        {
            // Uses the padding from the last render so the overlay covers the same area as the
            // plotted data.
            PixelPadding dataRect = this.Plot.RenderManager.LastRender.Padding;
            return FormattableString.Invariant($"left: {dataRect.Left}px; top: {dataRect.Top}px; right:{(dataRect.Right - 2)}px; bottom: {dataRect.Bottom}px;");
        }
    }

    /// <summary>
    /// Attaches the base plot's Handler* pointer events to the methods below, which forward to
    /// _state.
    /// </summary>
    public SelectableGraph()
    {
        HandlerPointerEnter += OnPointerEnter;
        HandlerPointerLeave += OnPointerLeave;
        HandlerPointerReleased += OnPointerUp;
        HandlerPointerPressed += OnPointerDown;
        HandlerPointerMoved += OnPointerMove;
        // AxisLimitsChanged passes RenderDetails, so it binds to the second ResetSelectedRange
        // overload.
        Plot.RenderManager.AxisLimitsChanged += ResetSelectedRange;
    }

    /// <summary>
    /// Replaces the base markup with three parts: a focusable outer div carrying the pointer and
    /// keyboard bindings, the selection overlay, and the SKCanvasView that paints the plot. The
    /// sequence numbers must stay fixed per position so Blazor's diffing can match elements between
    /// renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "graph-selector");
        builder.AddAttribute(2, "style", Style);
        // A tabindex of 0 makes the div focusable, so keydown and keyup events can reach it.
        builder.AddAttribute(3, "tabindex", "0");
        builder.AddAttribute(4, "onpointerdown", EventCallback.Factory.Create<PointerEventArgs>(this, new Action<PointerEventArgs>(OnPointerPressed)));
        builder.AddAttribute(5, "onpointermove", EventCallback.Factory.Create<PointerEventArgs>(this, new Action<PointerEventArgs>(OnPointerMoved)));
        builder.AddAttribute(6, "onpointerenter", EventCallback.Factory.Create<PointerEventArgs>(this, new Action<PointerEventArgs>(OnPointerEnter)));
        builder.AddAttribute(7, "onpointerleave", EventCallback.Factory.Create<PointerEventArgs>(this, new Action<PointerEventArgs>(OnPointerLeave)));
        builder.AddAttribute(8, "onpointerup", EventCallback.Factory.Create<PointerEventArgs>(this, new Action<PointerEventArgs>(OnPointerReleased)));
        builder.AddAttribute(9, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action<MouseEventArgs>(OnDoubleTapped)));
        builder.AddAttribute(10, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(OnKeyDown)));
        builder.AddAttribute(11, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(OnKeyUp)));
        builder.AddElementReferenceCapture(13, value => Element = value);

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "plot-overlay");
        // Blazor writes a true bool as a bare attribute and leaves a false one out, so "range" is
        // present only while a range is shown.
        builder.AddAttribute(16, "range", _state.ShowingRange);
        builder.AddAttribute(17, "style", OverlayStyles);
        if (ShowFirstLine)
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "line first");
            builder.AddAttribute(21, "style", FirstLineStyle);
            builder.CloseElement();
            builder.AddMarkupContent(23, "\r\n            ");
            builder.OpenElement(24, "time");
            builder.AddAttribute(25, "class", "first");
            builder.AddAttribute(26, "style", FormattableString.Invariant($"left:{_state.MinPosition}px"));
            builder.AddContent(28, FormatDateTime(_state.StartDate));
            builder.CloseElement();
        }

        if (ShowLastLine)
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "line last");
            builder.AddAttribute(31, "style", LastLineStyle);
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n            ");
            builder.OpenElement(34, "time");
            builder.AddAttribute(35, "class", "last");
            builder.AddAttribute(36, "style", FormattableString.Invariant($"left:{_state.MaxPosition}px"));
            builder.AddContent(38, FormatDateTime(_state.EndDate));
            builder.CloseElement();
        }

        builder.OpenComponent<GraphScrollMessage>(39);
        builder.AddAttribute(40, "Visible", ShowCtrlMessage);
        builder.CloseComponent();

        // The button appears only once a full range is selected and a parent has subscribed to
        // OnZoomToRange.
        if (_state.State == GraphSelectState.SelectState.SelectedRange && OnZoomToRange.HasDelegate)
        {
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "zoom-button");
            builder.AddAttribute(43, "style", FormattableString.Invariant($"left:{_state.CenterPosition}px;"));
            // Stopping propagation keeps pointer down and up on the button from reaching the outer
            // div's handlers, so a click does not also begin or end a selection.
            builder.AddEventPreventDefaultAttribute(44, "onpointerup", true);
            builder.AddEventStopPropagationAttribute(45, "onpointerup", true);
            builder.AddEventPreventDefaultAttribute(46, "onpointerdown", true);
            builder.AddEventStopPropagationAttribute(47, "onpointerdown", true);
            builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ZoomToRange));
            builder.AddMarkupContent(50, "<i class=\"fa-solid fa-arrows-left-right-to-line\"></i>\r\n                Zoom In\r\n            ");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(51, "\r\n    ");

        builder.OpenComponent<SKCanvasView>(52);
        builder.AddAttribute(53, "style", "width:inherit; height:inherit;");
        // The canvas paints through the base OnPaintSurface, and its reference is stored in
        // SKView.
        builder.AddAttribute(54, "OnPaintSurface", new Action<SKPaintSurfaceEventArgs>(OnPaintSurface));
        builder.AddAttribute(55, "IgnorePixelScaling", true);
        builder.AddAttribute(56, "EnableRenderLoop", EnableRenderLoop);
        builder.AddComponentReferenceCapture(57, value => SKView = (SKCanvasView)value);
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Reads StartDate and EndDate with .Value, so both must be set. The only caller is the button,
    /// which is rendered only in the SelectedRange state.
    /// </summary>
    private async Task ZoomToRange()
    {
        if (OnZoomToRange.HasDelegate)
        {
            await OnZoomToRange.InvokeAsync(new DateRange
                {
                    Start = _state.StartDate.Value,
                    End = _state.EndDate.Value
                }
            );
        }
    }

    protected override void OnInitialized()
    {
        // Registered once here and removed in Dispose.
        _windowSizeService.AddResizeEventHandler(ResetSelectedRange);
    }

    /// <summary>
    /// Unsubscribes from the previous state before replacing it. Otherwise a swapped cascaded state
    /// would keep triggering re-renders of this component.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (_state != null)
        {
            _state.StateChanged -= OnSelectionChange;
        }

        _state = this.GraphSelectState ?? new GraphSelectState();
        _state.StateChanged += OnSelectionChange;
    }

    private void OnSelectionChange(object sender, EventArgs a)
    {
        // InvokeAsync runs StateHasChanged on the component's dispatcher, so StateChanged can be
        // raised from outside the render context.
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Two overloads are needed because the resize event and AxisLimitsChanged use different
    /// argument types; both simply clear the selection.
    /// </summary>
    private void ResetSelectedRange(object sender, WindowResizeEventArgs a)
    {
        _state.Clear();
    }

    private void ResetSelectedRange(object sender, RenderDetails a)
    {
        _state.Clear();
    }

    public void Dispose()
    {
        if (_state != null)
        {
            _state.StateChanged -= OnSelectionChange;
        }

        // Null-conditional, in case injection never completed.
        _windowSizeService?.RemoveResizeEventHandler(ResetSelectedRange);
    }

    private void OnPointerEnter(object sender, PointerEventArgs args)
    {
        DateTime time = GetDate(args);
        (float x, float y) pos = GetPosition(args);

        _state.OnPointerEnter(pos, time);
    }

    private void OnPointerLeave(object sender, PointerEventArgs args)
    {
        _state.OnPointerLeave();
    }

    private void OnPointerUp(object sender, PointerEventArgs args)
    {
        DateTime time = GetDate(args);
        (float x, float y) pos = GetPosition(args);
        // The pointer up event carries a date as well as the position and button, so the state can
        // record where the range ends.
        MouseButton button = MapToMouseButton(args);

        _state.OnPointerUp(pos, button, time);
    }

    private void OnPointerDown(object sender, PointerEventArgs args)
    {
        (float x, float y) pos = GetPosition(args);
        MouseButton button = MapToMouseButton(args);

        // Pointer down passes no date, only the position and the button.
        _state.OnPointerDown(pos, button);
    }

    private void OnPointerMove(object sender, PointerEventArgs args)
    {
        DateTime time = GetDate(args);
        (float x, float y) pos = GetPosition(args);

        _state.OnPointerMove(pos, time);
    }

    /// <summary>
    /// Maps the pointer to a plot pixel, then takes the horizontal centre of the coordinate rect at
    /// that pixel. It clamps that value into the bottom axis's Min..Max and reads it as an OLE
    /// Automation date. For example, with an axis of 45000..45001, a centre of 45002 becomes 45001.
    /// </summary>
    private DateTime GetDate(PointerEventArgs args)
    {
        Pixel coodinate = CoordinateToPixel(args);
        CoordinateRect position = Plot.GetCoordinateRect(coodinate.X, coodinate.Y);
        return DateTime.FromOADate(Math.Min(Plot.Axes.Bottom.Max,
            Math.Max(Plot.Axes.Bottom.Min, position.HorizontalCenter)));
    }

    /// <summary>
    /// X is measured from the data rect's left edge and clamped to 0..Width; Y is only offset by
    /// Top. With Left 50 and Width 400, an OffsetX of 30 gives 0 and an OffsetX of 600 gives 400.
    /// </summary>
    private (float x, float y) GetPosition(PointerEventArgs args)
    {
        PixelRect dataRect = Plot.RenderManager.LastRender.DataRect;
        return (x: (float)Math.Min(Math.Max(0, (args.OffsetX) - dataRect.Left), dataRect.Width),
            y: (float)args.OffsetY - dataRect.Top);
    }

    /// <summary>
    /// Maps the browser button codes 0, 1 and 2 to Left, Middle and Right; any other code gives
    /// Unknown.
    /// </summary>
    private static MouseButton MapToMouseButton(MouseEventArgs args)
    {
        return args.Button switch
        {
            0 => MouseButton.Left,
            1 => MouseButton.Middle,
            2 => MouseButton.Right,
            _ => MouseButton.Unknown,
        };
    }
}
