/*
 * Renders vertical zoom and pan handles next to a plot and applies drags to every entry in
 * AxisInfos. When a drag starts, each axis's Min and Max are saved. Each drag move then rebuilds
 * the bounds from that saved copy and the event's OffsetY, rather than from the current bounds.
 * After a change it calls OnAxisChanged and sets the shared GraphVerticalZoomState override flag;
 * when the flag is switched off elsewhere, overridden axes are cleared. Outside mobile, a "custom"
 * link opens a modal for typing exact bounds for the first axis.
 */
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ScottPlot;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

[Authorize]
public class SeriesGraphZoomControls: ComponentBase, IDisposable
{
    /// <summary>
    /// Drawing area height in pixels. It sets the control's CSS height and is the divisor for pan
    /// fractions.
    /// </summary>
    private int _drawingSurfaceHeightPx;
    /// <summary>
    /// Axis bounds saved at drag start, keyed by AxisInfo instance, and cleared at drag end. Zoom
    /// and pan read from it, so they only work between OnDragStart and OnDragEnd.
    /// </summary>
    private Dictionary<AxisInfo, (double Min, double Max)> _initialAxisBounds;
    /// <summary>
    /// Keeps the "visible" class on while a drag is in progress, even when ShowOverlay is false.
    /// </summary>
    private bool _dragging = false;

    [Inject]
    public ClinicalReportPlotVerticalZoomEditModalService ZoomEditModalService { protected get; init; }

    [CascadingParameter]
    public GraphVerticalZoomState VerticalZoomState { protected get; set; }

    /// <summary>
    /// List of axes to perform zoom on
    /// </summary>
    [Parameter, EditorRequired]
    public List<AxisInfo> AxisInfos { protected get; set; }

    /// <summary>
    /// Fire event to indicate that an axis has changed
    /// </summary>
    [Parameter, EditorRequired]
    public Action OnAxisChanged { protected get; set; }

    /// <summary>
    /// Is on left hand side
    /// </summary>
    [Parameter, EditorRequired]
    public bool IsLeft { protected get; set; }

    /// <summary>
    /// Show the overlay even if not dragging
    /// </summary>
    [Parameter, EditorRequired]
    public bool ShowOverlay { protected get; set; }

    /// <summary>
    /// Is this a mobile experience?
    /// </summary>
    [Parameter]
    public bool IsMobile { protected get; set; }

    /// <summary>
    /// If true the plot will have the smallest height in mobile aspect ratio
    /// </summary>
    [Parameter]
    public bool Compact { protected get; set; } = true;

    /// <summary>
    /// There are three handles: the first zooms with the axis Min held fixed, the middle pans, and
    /// the last zooms with Max held fixed. All three share the same start and end handlers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "series-graph-zoom-controls");
        builder.AddAttribute(1, "class", GetCssClass());
        builder.AddAttribute(2, "style", Styles);
        // Passing false leaves mouseover propagation enabled.
        builder.AddEventStopPropagationAttribute(3, "onmouseover", false);
        if (!IsMobile)
        {
            builder.OpenElement(5, "custom");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickCustom));
            builder.AddMarkupContent(8, "\r\n            custom&mldr;\r\n        ");
            builder.CloseElement();
        }

        builder.OpenComponent<GenericDragable>(9);
        builder.AddAttribute(10, "OnDragMove", new Action<GenericDragEventArgs>(e => OnDragZoom(e, false)));
        builder.AddAttribute(11, "OnDragStart", new Action(OnDragStart));
        builder.AddAttribute(12, "OnDragEnd", new Action(OnDragEnd));
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(14, "<i class=\"fa-regular fa-angles-up-down\"></i>")));
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\r\n    ");

        builder.OpenComponent<GenericDragable>(16);
        builder.AddAttribute(17, "OnDragMove", new Action<GenericDragEventArgs>(OnDragPan));
        builder.AddAttribute(18, "OnDragStart", new Action(OnDragStart));
        builder.AddAttribute(19, "OnDragEnd", new Action(OnDragEnd));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(21, "<i class=\"fa-regular fa-grip-lines\"></i>")));
        builder.CloseComponent();
        builder.AddMarkupContent(22, "\r\n    ");

        builder.OpenComponent<GenericDragable>(23);
        builder.AddAttribute(24, "OnDragMove", new Action<GenericDragEventArgs>(e => OnDragZoom(e, true)));
        builder.AddAttribute(25, "OnDragStart", new Action(OnDragStart));
        builder.AddAttribute(26, "OnDragEnd", new Action(OnDragEnd));
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(28, "<i class=\"fa-regular fa-angles-up-down\"></i>")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // Needs VerticalZoomState to be cascaded; the subscription is removed in Dispose.
        VerticalZoomState.VerticalZoomOverrideStateChanged += OnVerticalZoomOverrideStateChanged;
        base.OnInitialized();
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // Recomputed on every parameter set, so changes to IsMobile or Compact resize the control.
        _drawingSurfaceHeightPx = SyritecPlotterLayoutConstants.GetDrawingSurfaceHeight(IsMobile, Compact);
    }

    private string Styles
    {
        get => $"height: {_drawingSurfaceHeightPx}px;";
    }

    private void OnVerticalZoomOverrideStateChanged(object sender, EventArgs a)
    {
        // Only reacts when the override is switched off; setting it to true, as the drag handlers
        // do, causes no reset.
        if (!VerticalZoomState.VerticalZoomOverrideState)
        {
            ResetAxisInfos();
        }
    }

    private void ResetAxisInfos()
    {
        bool anyResetAxes = false;
        foreach (var axisInfo in AxisInfos)
        {
            if (axisInfo.HasOverriddenRange)
            {
                anyResetAxes = true;
                axisInfo.ClearSelectedRange();
            }
        }

        // OnAxisChanged is raised only if at least one axis was actually cleared.
        if (anyResetAxes)
        {
            OnAxisChanged.Invoke();
        }
    }

    private void OnDragStart()
    {
        _dragging = true;
        // The bounds are saved before the re-render, so the first drag move finds an entry for
        // every axis.
        SetInitialAxisBounds();
        StateHasChanged();
    }

    private void OnDragEnd()
    {
        _dragging = false;
        _initialAxisBounds.Clear();
        StateHasChanged();
    }

    private void SetInitialAxisBounds()
    {
        _initialAxisBounds = AxisInfos.ToDictionary(info => info, info => (info.Axis.Min, info.Axis.Max));
    }

    private double GetZoomFrac(double offsetY, bool pinTop)
    {
        // Gives 1.01 raised to ±offset, which is always positive and is 1 at offset 0. At offset
        // 100 it gives about 2.70 without pinTop (range grows) and about 0.37 with it (range
        // shrinks).
        var sign = pinTop ?  -1 : 1;
        return Math.Pow(1.01, sign * offsetY);
    }

    private double GetPanFrac(double offsetY)
    {
        // Turns the drag into a fraction of the drawing height; for example, 50 px of a 400 px
        // surface gives 0.125.
        return offsetY / _drawingSurfaceHeightPx;
    }

    private void OnDragZoom(GenericDragEventArgs args, bool pinTop)
    {
        // Every axis uses the same offset, then a single change notification follows and the
        // override flag is set.
        AxisInfos.ForEach(info => { VerticleZoomAxis(info, args.OffsetY, pinTop); });
        OnAxisChanged.Invoke();
        VerticalZoomState.VerticalZoomOverrideState = true;
    }

    private void OnDragPan(GenericDragEventArgs args)
    {
        AxisInfos.ForEach(info => { VerticlePanAxis(info, args.OffsetY); });
        OnAxisChanged.Invoke();
        VerticalZoomState.VerticalZoomOverrideState = true;
    }

    private string GetCssClass()
    {
        // Builds a class string such as "left acive visible" from the side, whether any axes
        // exist, and the overlay or drag state.
        return (IsLeft
                   ? "left "
                   : "right ") +
               (AxisInfos.Any() ? "acive" : "inactive") +
               ((ShowOverlay || _dragging) ? " visible" : "");
    }

    private void VerticleZoomAxis(AxisInfo axisInfo, double offsetY, bool pinTop)
    {
        var zoomFrac = GetZoomFrac(offsetY, pinTop);

        (double Min, double Max) oldSize = _initialAxisBounds[axisInfo];

        // With saved bounds 0..10 and zoomFrac 2, newHeight is 20. With pinTop this gives -10..10;
        // without it, 0..20.
        double newHeight = zoomFrac * (oldSize.Max - oldSize.Min);
        if (pinTop)
        {
            axisInfo.Min = oldSize.Max - newHeight;
            axisInfo.Max = oldSize.Max;
        }
        else
        {
            axisInfo.Max = oldSize.Min + newHeight;
            axisInfo.Min = oldSize.Min;
        }
    }

    private void VerticlePanAxis(AxisInfo axisInfo, double OffsetY)
    {
        var panFrac = GetPanFrac(OffsetY);
        (double Min, double Max) initialPosistion = _initialAxisBounds[axisInfo];
        // this is like a slide Down... e.g. we are panning down so have to increase the axis min and max
        double axisChange = (initialPosistion.Max - initialPosistion.Min) * panFrac;
        // With saved bounds 0..10 and panFrac 0.125, the shift is 1.25, which gives 1.25..11.25.
        axisInfo.Max = initialPosistion.Max + axisChange;
        axisInfo.Min = initialPosistion.Min + axisChange;
    }

    private async Task OnClickCustom()
    {
        // Only the first axis is edited; First() throws if AxisInfos is empty.
        AxisInfo firstAxis = AxisInfos.First();
        var model = new SyriTec.DataViewer.Web.UI.Pages.Report.Models.ClinicalReportPlotVerticalZoomEditModel
        {
            Min = Math.Round(firstAxis.Axis.Min, 3),
            Max = Math.Round(firstAxis.Axis.Max, 3),
            AxisLabel = firstAxis.Name,
        };
        await ZoomEditModalService.LaunchEditModal(model, (double min, double max) =>
        {
            // Runs when the modal confirms: it marks the override, applies both bounds to the
            // first axis, then notifies once.
            VerticalZoomState.VerticalZoomOverrideState = true;
            firstAxis.Min = min;
            firstAxis.Max = max;
            OnAxisChanged.Invoke();
        });
    }

    public void Dispose()
    {
        // Detaches the handler added in OnInitialized, so the shared state no longer calls this
        // component after disposal.
        VerticalZoomState.VerticalZoomOverrideStateChanged -= OnVerticalZoomOverrideStateChanged;
    }
}
