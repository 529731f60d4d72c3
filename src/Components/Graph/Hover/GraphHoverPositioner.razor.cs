/*
 * Positions hover content horizontally beside the graph selection so that it stays inside the
 * window, and cascades the side it chose to that content. After the first render it measures the
 * window and both captured elements. Window resizes trigger a re-measure, while selection-state
 * changes only trigger a re-render. Style is recomputed on each render from the selection
 * positions and these measurements, and computing it also sets DrawSide. Dispose unhooks both
 * handlers.
 */
using System.Drawing;
using Breezer.Web.UI.Interop.JsModels;
using Breezer.Web.UI.Interop.Utilities;
using Breezer.Web.UI.WindowUtilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

[Authorize]
public class GraphHoverPositioner : ComponentBase, IDisposable {
	/// <summary>
	/// Gap in pixels between the selection and the box, and the upward offset used when the box is
	/// centred.
	/// </summary>
	private readonly int padding = 20;
	
	private ElementReference element;
	private ElementReference containingElement;

	private Size? windowSize;
	private BoundingClientRect? containingRect;
	private BoundingClientRect? elementRect;

	/// <summary>
	/// Not a parameter: the Style getter sets it through SetDrawSide, and it is cascaded in the
	/// same render.
	/// </summary>
	public HoverDrawSide DrawSide { get; set; } = HoverDrawSide.Right;
	
	[CascadingParameter]
	public GraphSelectState GraphSelectState { get; set; } = null!;
	
	[Inject]
	private IJSRuntime _runtime { get; set; } = null!;
	
	[Inject]
	private WindowSizeService _windowSizeService { get; set; } = null!;
	
	[Parameter]
	public RenderFragment? ChildContent { get; set; }
	
	/// <summary>
	/// Hidden until all three measurements exist and a selection start is known; in that state
	/// Style is empty.
	/// </summary>
	private bool Visible => containingRect != null && elementRect != null && windowSize != null && GraphSelectState.StartPosition != null;
	
	private string Style {
		get {
			if (!Visible) return "";
			// With an end, the box is placed around the min..max span and prefers the right when
			// the end lies past the start; a single point uses the start for both edges and
			// prefers the right.
			return GraphSelectState.EndPosition != null ?
				GetPositionStyles(GraphSelectState.MinPosition!.Value, GraphSelectState.MaxPosition!.Value, GraphSelectState.EndPosition > GraphSelectState.StartPosition) :
				GetPositionStyles(GraphSelectState.StartPosition!.Value, GraphSelectState.StartPosition!.Value, true);
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		// Style must be read before DrawSide is added below, because the getter updates DrawSide;
		// reading it later would cascade the previous side.
		var style = Style;
		builder.OpenComponent<CascadingValue<HoverDrawSide>>(0);
		builder.AddAttribute(1, "Value", DrawSide);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => {
			childBuilder.OpenElement(3, "div");
			childBuilder.AddAttribute(4, "class", "positioner-container");
			// These captured references are measured by CalculateSizes, which is why measuring
			// waits until after the first render.
			childBuilder.AddElementReferenceCapture(5, value => containingElement = value);
			childBuilder.OpenElement(6, "div");
			childBuilder.AddAttribute(7, "class", "hover-positioner");
			childBuilder.AddAttribute(8, "visible", Visible);
			childBuilder.AddAttribute(9, "style", style);
			childBuilder.AddElementReferenceCapture(10, value => element = value);
			childBuilder.AddContent(11, ChildContent);
			childBuilder.CloseElement();
			childBuilder.CloseElement();
		}));
		builder.CloseComponent();
	}
	
	private string GetPositionStyles(float leftRangePosition, float rightRangePosition, bool toRight) {
		// rightSide puts the box's left edge padding past the right end; leftSide puts its right
		// edge padding before the left end. Example: positions 50 and 80, element width 200 give
		// rightSide 200 and leftSide -70.
		var rightSide = 100f + rightRangePosition + padding;
		var leftSide = 100f + leftRangePosition - elementRect!.Width - padding;

		// Adding containingRect.Left converts the positions to window coordinates. Continuing the
		// example with Left 30 and window width 400: 200+200+30 = 430 >= 400 overflows on the
		// right, and -70+30 = -40 <= 0 overflows on the left, so the box is centred.
		var overflowRight = rightSide + elementRect.Width + containingRect!.Left >= windowSize!.Value.Width;
		var overflowLeft = leftSide + containingRect.Left <= 0;
		
		SetDrawSide(overflowLeft, overflowRight, toRight);
		
		// Position doesn't fit, position in center of graph at top
		if (overflowRight && overflowLeft) {
			var left = containingRect.Width / 2 - elementRect.Width / 2;
			return FormattableString.Invariant($"left: {left}px; top: -{padding}px;");
		}
		

		// Take the preferred side and switch to the other one only when the preferred side
		// overflows; the case where both overflow has already returned.
		var pos = 0.0;

		if (toRight) {
			pos = overflowRight ? leftSide : rightSide;
		} else {
			pos = overflowLeft ? rightSide : leftSide;
		}
		
		return FormattableString.Invariant($"left: {pos}px;");
	}

	/// <summary>
	/// Mirrors the choice in GetPositionStyles: Left when the box ends up left of the selection,
	/// Right when it ends up right of it, and Center when neither side fits.
	/// </summary>
	private void SetDrawSide(bool overflowLeft, bool overflowRight, bool toRight) {
		// Since it cannot fit in the window, align it to the middle of the graph
		if (overflowLeft && overflowRight) {
			DrawSide = HoverDrawSide.Center;
			return;
		}
		
		if (toRight) {
			DrawSide = overflowRight ? HoverDrawSide.Left : HoverDrawSide.Right;
		} else {
			DrawSide = overflowLeft ? HoverDrawSide.Right : HoverDrawSide.Left;
		}
	}

	protected override void OnInitialized() {
		_windowSizeService.AddResizeEventHandler(WindowSizeChanged);
		GraphSelectState.StateChanged += PointerMoved;
	}

	protected override async Task OnAfterRenderAsync(bool firstRender) {
		if (firstRender) {
			_runtime.Init();
			await CalculateSizes();
		}
	}

	/// <summary>
	/// InvokeAsync runs the re-render on the renderer's synchronization context, whatever thread
	/// raises the event.
	/// </summary>
	private void PointerMoved(object? sender, EventArgs a) => InvokeAsync(StateHasChanged);

	private async void WindowSizeChanged(object? sender, WindowResizeEventArgs args) => await CalculateSizes(args.WindowSize);

	private async Task CalculateSizes(Size? windowSize = default) {
		// The resize event supplies the size directly; otherwise the inner window size is
		// requested from the service.
		this.windowSize = windowSize ?? await _windowSizeService.GetInnerWindowSize();
		containingRect = await containingElement.GetBoundingClientRect();
		elementRect = await element.GetBoundingClientRect();
		
		StateHasChanged();
	}
	
	public void Dispose() {
		_windowSizeService.RemoveResizeEventHandler(WindowSizeChanged);
		GraphSelectState.StateChanged -= PointerMoved;
	}
}
