/*
 * Renders an alarm bar chart with a clickable priority legend, inside a loading overlay. The data
 * source's alarm priority points are filtered by the set of visible priorities and passed to the
 * injected EventsPlotter, which draws the bars and scales the date axis on the captured plot
 * component. Toggling a priority in the legend changes that set, then re-renders and redraws. A
 * date range change on the data source only rescales, while any other property change redraws.
 * InitPlot styles the plot through _plot, which is only assigned by the reference capture in the
 * render tree.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Web.UI.Components.Graph.Hover;
using SyriTec.DataViewer.Web.UI.Components.Graph.Legend;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ScottPlot;
using ScottPlot.Blazor;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

[Authorize]
public class EventGraphPlotter : BaseGraphPlotter
{
	[Inject]
	public EventsPlotter _eventsPlotter { get; set; } = default!;
	/// <summary>
	/// True only when priority points exist and at least one has a priority still in VisibleAlarms,
	/// so hiding every priority shows the no-data state even when points were loaded.
	/// </summary>
	protected override bool HasData => DataSource.AlarmPriorityPlotDataResult?.AlarmPriorityPlotDataPoints != null && DataSource.AlarmPriorityPlotDataResult.AlarmPriorityPlotDataPoints.Where(o => VisibleAlarms.Contains(o.AlarmPriority)).Any();
	/// <summary>
	/// Starts with all four listed priorities shown; the legend toggles members, and this same set
	/// instance is passed to the legend and to the hover values.
	/// </summary>
	private readonly HashSet<AlarmPriority> VisibleAlarms = new HashSet<AlarmPriority>() { AlarmPriority.VeryHigh, AlarmPriority.High, AlarmPriority.Medium, AlarmPriority.Low };

	public EventGraphPlotter()
	{
        // Wraps UpdateDataSourceDates in a debounced delegate, with 500 as its delay argument, and
        // stores it in the inherited ReloadDebounce.
        ReloadDebounce = UI.Utilities.DebounceExtensions.Debounce(UpdateDataSourceDates, 500);
    }
	protected override string PlotStyles => $"width: 100%; height: 150px;";
	protected override void OnParametersSet()
	{
		base.OnParametersSet();
        // Redraws only when IsMobile differs from the last recorded value, because the plotter
        // takes IsMobile as a drawing input.
        if (previousIsMobile != IsMobile)
        {
            InvokeAsync(DrawPlot);
            previousIsMobile = IsMobile;
        }
    }

	private void ToggleAlarmPriority(AlarmPriority priority)
	{
		if (VisibleAlarms.Contains(priority))
		{
			VisibleAlarms.Remove(priority);
		}
		else
		{
			VisibleAlarms.Add(priority);
		}

		// StateHasChanged re-renders the legend with the changed set; DrawPlot then replots the
		// bars from the newly filtered points.
		InvokeAsync(StateHasChanged);
		InvokeAsync(DrawPlot);
	}
	protected override void OnThemeChanged(object? sender, Theme e)
	{
		// Restyles the axes for the new theme before the redraw.
		_eventsPlotter.StyleAxes(_plot.Plot, _themeManager.Theme, IsMobile);
		InvokeAsync(DrawPlot);
	}

	protected override async Task InitPlot()
	{
		_plot.Interaction.Actions = plotActions;
		_eventsPlotter.StylePlot(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone, _themeManager.Theme, IsMobile);
		await DrawPlot();
	}

	public override Task DrawPlot()
	{
     
		// Keeps only points whose priority is visible; a missing result or point list becomes an
		// empty list, so PlotBarChart always receives a list.
		var dataPoints = (DataSource.AlarmPriorityPlotDataResult?.AlarmPriorityPlotDataPoints?.Where(o => VisibleAlarms.Contains(o.AlarmPriority)).ToList()) ?? new List<Common.BulkDataResultModels.AlarmPriorityPlotDataPoint>();

        _eventsPlotter.PlotBarChart(
			_plot.Plot,
			dataPoints,
			DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone, Common.Enums.Theme.Light, IsMobile);
		// After the bars are plotted, rescales the axes to the data source's date range; Refresh
		// then repaints the component.
		_eventsPlotter.Scale(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone);
		_plot.Refresh();
		return Task.CompletedTask;
	}

	public override void DataSourcePropertyChanged(object? sender, PropertyChangedEventArgs args)
	{
		// A new date range only needs the axes rescaled; any other property change needs the bars
		// redrawn.
		if (args.PropertyName == nameof(DataSource.DateRange))
		{
			ResetScale();
		}
		else
		{
			InvokeAsync(DrawPlot);
		}
	}

	private void ResetScale()
	{
		_eventsPlotter.Scale(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone, false);
		_plot.Refresh();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Sequence numbers are fixed constants so Blazor's diff can match frames between renders;
		// each branch below uses its own numbers.
		builder.OpenElement(0, "event-graph-plotter");
		builder.AddAttribute(1, "compact", Compact);
		builder.AddAttribute(2, "hidden", !Visible);
		builder.OpenElement(3, "header");
		if (Compact)
		{
			builder.AddMarkupContent(4, "<h3>Alarms</h3>");
		}
		builder.OpenComponent<AlarmPlotLegend>(5);
		builder.AddAttribute(6, "VisibleAlarms", (ISet<AlarmPriority>)VisibleAlarms);
		builder.AddAttribute(7, "Compact", Compact);
		builder.AddAttribute(8, "AlarmClicked", EventCallback.Factory.Create<AlarmPriority>(this, ToggleAlarmPriority));
		builder.CloseComponent();
		builder.CloseElement();
		builder.OpenComponent<LoadingOverlay>(9);
		// Shows the loading state until the data source is initialised and not loading, and the
		// no-data state whenever HasData is false.
		builder.AddAttribute(10, "Loading", DataSource.IsLoading || !DataSource.Initialised);
		builder.AddAttribute(11, "NoData", !HasData);
		builder.AddAttribute(12, "ChildContent", (RenderFragment)(overlayBuilder =>
		{
			// Selectable plots get zoom-to-range selection and an optional hover readout;
			// otherwise a plain BlazorPlot is used. Either way the reference capture stores the
			// component in _plot, which every drawing call uses.
			if (Selectable)
			{
				overlayBuilder.OpenComponent<SelectableGraph>(13);
				overlayBuilder.AddAttribute(14, "Style", PlotStyles);
				overlayBuilder.AddAttribute(15, "OnZoomToRange", EventCallback.Factory.Create<DateRange>(this, ZoomToRange));
				overlayBuilder.AddComponentReferenceCapture(16, value => _plot = (SelectableGraph)value);
				overlayBuilder.CloseComponent();
				if (ShowOverlay)
				{
					overlayBuilder.OpenComponent<GraphHoverPositioner>(17);
					overlayBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(hoverBuilder =>
					{
						hoverBuilder.OpenComponent<EventValues>(19);
						hoverBuilder.AddAttribute(20, "VisibleAlarms", VisibleAlarms);
						hoverBuilder.CloseComponent();
					}));
					overlayBuilder.CloseComponent();
				}
			}
			else
			{
				overlayBuilder.OpenComponent<BlazorPlot>(21);
				overlayBuilder.AddAttribute(22, "Style", PlotStyles);
				overlayBuilder.AddComponentReferenceCapture(23, value => _plot = (BlazorPlot)value);
				overlayBuilder.CloseComponent();
			}
		}));
		builder.CloseComponent();
		builder.CloseElement();
	}
}
