/*
 * Abstract Blazor base for graph components built on a ScottPlot plot. It connects data-source,
 * time-zone, theme and selection events, plus the plot's drag, pointer and wheel events, to
 * overridable handlers, and leaves plot setup, drawing and reaction to data changes to subclasses.
 * Subscriptions made in OnInitialized are undone in Dispose. Pointer handlers are attached on the
 * first render, just before InitPlot runs. A drag sets plotDragged, and the next pointer release
 * turns the visible bottom-axis span into a new date range on the data source; wheel changes call
 * ReloadDebounce instead.
 */
using System.ComponentModel;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public abstract class BaseGraphPlotter
	: ComponentBase, IDisposable
{
	protected ScottPlot.Blazor.BlazorPlot _plot = new ScottPlot.Blazor.BlazorPlot();
	/// <summary>
	/// Its OnDrag event is what marks a drag, so PointerReleased knows to push the new axis span to
	/// the data source.
	/// </summary>
	protected readonly ScottPlot.Blazor.HorizontalOnlyPlotActions plotActions = new();

	protected bool previousIsMobile = false;
	/// <summary>
	/// Set by OnDrag and cleared by PointerReleased only after the date update has been awaited; a
	/// release with no drag before it changes nothing.
	/// </summary>
	protected bool plotDragged;
	protected bool isMouseOver;

	[Inject] public ThemeManager _themeManager { get; set; } = null!;

	[CascadingParameter] public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; } = null!;
	[CascadingParameter] public GraphDataSource DataSource { get; set; } = null!;
	[CascadingParameter] public GraphSelectState GraphSelectState { get; set; } = null!;

	[Parameter] public bool Visible { get; set; } = true;
	[Parameter] public bool Compact { get; set; } = false;
	[Parameter] public bool Selectable { get; set; } = true;
	[Parameter] public bool IsMobile { get; set; } = false;

	/// <summary>
	/// On mobile there is no hover, so the overlay also shows once a selection has begun.
	/// </summary>
	public bool ShowOverlay => isMouseOver || (IsMobile && GraphSelectState.State != GraphSelectState.SelectState.SelectingFirst);

	/// <summary>
	/// Subclasses supply this through the init accessor; WheelChanged calls it on every wheel
	/// event.
	/// </summary>
	protected virtual Action ReloadDebounce { get; init; } = null!;

	protected override void OnInitialized()
	{
		DataSource.PropertyChanged += DataSourcePropertyChanged;
		CascadingReportTimeZoneState.TimeZoneChanged += OnTimeZoneChanged;
		_themeManager.ThemeChanged += OnThemeChanged;
		plotActions.OnDrag += OnDrag;
		GraphSelectState.StateChanged += OnGraphSelectStateChanged;
	}

	protected abstract bool HasData { get; }
	protected abstract void OnThemeChanged(object? sender, Theme e);

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			_plot.HandlerPointerReleased += PointerReleased;
			_plot.HandlerPointerWheelChanged += WheelChanged;
			_plot.HandlerPointerEnter += PointerEnter;
			_plot.HandlerPointerLeave += PointerLeave;
			// InitPlot runs only on the first render, after the pointer handlers are attached.
			await InitPlot();
		}
	}

	protected virtual string PlotStyles
	{
		get
		{
			// Width always fills the container; only the height depends on the IsMobile and
			// Compact parameters.
			var height = SyritecPlotterLayoutConstants.GetTotalHeight(IsMobile, Compact);
			return $"width: 100%; height: {height}px;";
		}
	}

	protected abstract Task InitPlot();

	public DateRange GetRangeAroundPoint(DateTime time)
	{
		// The time is converted to an OLE Automation date, the unit the bottom axis uses, and the
		// plot is asked for the coordinate rectangle around that point at y = 0.
		var point = _plot.Plot.GetCoordinateRect(new ScottPlot.Coordinates(time.ToOADate(), 0));
		return new DateRange(DateTime.FromOADate(point.Left), DateTime.FromOADate(point.Right));
	}

	/// <summary>
	/// Draw the plot.
	/// </summary>
	public abstract Task DrawPlot();
	public abstract void DataSourcePropertyChanged(object? sender, PropertyChangedEventArgs args);

	protected virtual void OnDrag(object? sender, EventArgs e)
	{
		plotDragged = true;
	}

	protected virtual async void PointerReleased(object? sender, PointerEventArgs e)
	{
		if (plotDragged)
		{
			await UpdateDataSourceDates();
			plotDragged = false;
		}
	}

	protected virtual void PointerEnter(object? sender, PointerEventArgs e)
	{
		isMouseOver = true;
		// The re-render goes through InvokeAsync so that ShowOverlay is re-evaluated on the
		// component's dispatcher.
		InvokeAsync(StateHasChanged);
	}

	protected virtual void PointerLeave(object? sender, PointerEventArgs e)
	{
		isMouseOver = false;
		InvokeAsync(StateHasChanged);
	}

	protected virtual async Task UpdateDataSourceDates()
	{
		// The bottom axis holds OLE Automation dates, so its current min and max convert straight
		// back to the start and end of the visible range.
		var start = DateTime.FromOADate(_plot.Plot.Axes.Bottom.Min);
		var end = DateTime.FromOADate(_plot.Plot.Axes.Bottom.Max);
		await DataSource.SetDateRange(new DateRange(start, end), true);
	}

	public async Task ZoomToRange(DateRange range)
	{
		// Zoom in a little bit if we at the minimum range.
		// Less than half a second.
		if ((range.End - range.Start).TotalMilliseconds < 500)
		{
			// Example: 10:00:00.000 to 10:00:00.200 is 200 ms, so the middle is 10:00:00.100 and
			// the range becomes 09:59:59.850 to 10:00:00.350, exactly 500 ms. Spans of 500 ms or
			// more pass unchanged.
			var middle = range.Start + ((range.End - range.Start) / 2);
			range = new DateRange(middle - TimeSpan.FromMilliseconds(250), middle + TimeSpan.FromMilliseconds(250));
		}

		await DataSource.SetDateRange(range, true);
	}

	protected virtual void WheelChanged(object? sender, WheelEventArgs e)
	{
		ReloadDebounce();
	}

	public void Dispose()
	{
		DataSource.PropertyChanged -= DataSourcePropertyChanged;
		CascadingReportTimeZoneState.TimeZoneChanged -= OnTimeZoneChanged;
		_themeManager.ThemeChanged -= OnThemeChanged;
		plotActions.OnDrag -= OnDrag;
		GraphSelectState.StateChanged -= OnGraphSelectStateChanged;
		GC.SuppressFinalize(this);
	}

	protected virtual void OnTimeZoneChanged(object? sender, EventArgs args)
	{
		// Periods localization need to be regenerated.
		InvokeAsync(DrawPlot);
	}

	protected virtual void OnGraphSelectStateChanged(object? sender, EventArgs args)
	{
		StateHasChanged();
	}
}
