/*
 * Renders one plot model as a ScottPlot chart with a series legend, a loading and no-data overlay,
 * and vertical zoom controls. The set of visible series is seeded from each series'
 * IsSelectedByDefault and toggled from the legend. It decides which entries DrawPlot takes from
 * DataSource.DataBySeriesId and hands to SeriesPlotter. DataSource changes redraw the plot, except
 * date range changes, which only rescale. The same axes list goes to PlotScatter, Scale and the
 * zoom controls, and axis changes from those controls only repaint the canvas.
 */
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Web.UI.Components.Graph.Hover;
using SyriTec.DataViewer.Web.UI.Components.Graph.Legend;
using SyriTec.DataViewer.Web.UI.Utilities;
using BlazorPro.BlazorSize;
using Breezer.Web.UI.Components.Canvas;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ScottPlot.Blazor;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

[Authorize]
public class SeriesGraphPlotter : BaseGraphPlotter
{
	/// <summary>
	/// Set of the series currently shown; the legend reads it and ToggleSeries changes it.
	/// </summary>
	private readonly HashSet<DataPlotSeriesModel> visibleSeries = new();

	[Inject] public SeriesPlotter _seriesPlotter { get; set; }
	[Parameter] public bool ReadOnly { get; set; } = true;

	[Parameter, EditorRequired] public required DataPlotModel Plot { get; set; }

	[Parameter] public List<GraphSeries> AdditionalSeries { get; set; } = new();

	/// <summary>
	/// Projects the visible series into hover rows, resolving each colour for the current theme
	/// into a hex string.
	/// </summary>
	private List<GraphSeries> Series => visibleSeries
			.Select(s => new GraphSeries
			{
				DisplayColour = s.Color.GetThemedColor(_themeManager.Theme).ToHexString(),
				SeriesId = s.Series.Id,
				Name = s.Name,
				ShortName = s.ShortName,
				Precision = s.Precision,
			})
			.ToList();

	/// <summary>
	/// True when any visible series has an entry in the data source with at least one value; series
	/// missing from the data source count as empty.
	/// </summary>
	protected override bool HasData => visibleSeries
			.Where(s => DataSource.DataBySeriesId.ContainsKey(s.Series.Id))
			.Any(s => DataSource.DataBySeriesId[s.Series.Id].Values.Any());

	private readonly List<AxisInfo> axes = new();

	public SeriesGraphPlotter()
	{
		// Date reloads go through Debounce with an interval of 500, so rapid repeated requests
		// collapse into fewer UpdateDataSourceDates calls.
		ReloadDebounce = DebounceExtensions.Debounce(UpdateDataSourceDates, 500);
	}

	private void ToggleSeries(DataPlotSeriesModel model)
	{
		if (visibleSeries.Contains(model))
			visibleSeries.Remove(model);
		else
			visibleSeries.Add(model);

		// Both the rerender, for the legend and hover rows, and the redraw are queued on the
		// component's dispatcher.
		this.InvokeAsync(StateHasChanged);
		this.InvokeAsync(DrawPlot);
	}

	private DataPlotModel? previousPlot = null;

	protected override void OnParametersSet()
	{
		// Nothing to do when neither the Plot reference nor the mobile layout has changed.
		if (this.previousPlot == Plot && this.previousIsMobile == this.IsMobile)
			return;

		// This is a union, so series already visible stay visible when only the layout changes.
		if (this.previousPlot != Plot)
			this.visibleSeries.Clear();
		// Default series are added back; with a new Plot the set was emptied first, so switching
		// plots shows only the new plot's defaults.
		this.visibleSeries.UnionWith(Plot.PlotSeries.Where(s => s.IsSelectedByDefault));

		// On the first parameter set there is no previous plot, so no InitPlot is queued here.
		if (this.previousPlot != null)
			this.InvokeAsync(InitPlot);

		this.previousPlot = Plot;
		this.previousIsMobile = this.IsMobile;
	}

	protected override void OnThemeChanged(object? sender, Theme e)
	{
		// Axes are restyled for the new theme and the series are redrawn so their themed colours
		// update.
		_seriesPlotter.StyleAxes(_plot.Plot, _themeManager.Theme, IsMobile);
		InvokeAsync(DrawPlot);
	}

	protected override async Task InitPlot()
	{
		(_plot.Interaction as ScottPlot.Control.Interaction)!.Actions = plotActions;
		// Styling reads the data source's date range and the report time zone and implant date, so
		// these must be available before InitPlot runs.
		_seriesPlotter.StylePlot(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone, _themeManager.Theme, IsMobile);
		await DrawPlot();
	}

	public override Task DrawPlot()
	{
		try
		{
			// Only visible series that have data in the source are plotted; the rest are skipped
			// without error.
			var dataBySeriesId = visibleSeries
				.Where(s => DataSource.DataBySeriesId.ContainsKey(s.Series.Id))
				.ToDictionary(s => s, s => DataSource.DataBySeriesId[s.Series.Id]);
			_seriesPlotter.PlotScatter(_plot.Plot, dataBySeriesId, axes, _themeManager.Theme, IsMobile);
			// The continuous flag is true when any plotted series has DataType Continuous.
			_seriesPlotter.Scale(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone, axes, dataBySeriesId.Values.Any(o => o.DataType == DataSeriesType.Continuous));
			_plot.Refresh();
		}
		catch (ObjectDisposedException) { }

		return Task.CompletedTask;
	}

	public override void DataSourcePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
	{
		// A new date range only rescales and refreshes the existing plot; the series are not
		// re-plotted.
		if (args.PropertyName == nameof(DataSource.DateRange))
		{
			_seriesPlotter.Scale(_plot.Plot, DataSource.DateRange.Start, DataSource.DateRange.End, CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.ImplantDate, CascadingReportTimeZoneState.ImplantDateTimeZone);
			_plot.Refresh();
		}
		else
		{
			// .Invoke so it happens on the UI thread - needs to access the Canvas, which was rendered on UI thread
			this.InvokeAsync(DrawPlot);
		}
	}

	/// <summary>
	/// Zoom controls call this after an axis change; only a repaint follows, with no re-plot.
	/// </summary>
	private void OnVerticalAxisChanged()
	{
		_plot.Refresh();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "graph-plotter");
		builder.AddAttribute(1, "compact", Compact);
		builder.AddAttribute(2, "hidden", !Visible);

		builder.OpenElement(3, "header");
		if (Compact)
		{
			builder.OpenElement(4, "h3");
			builder.AddContent(5, Plot.Name);
			builder.CloseElement();
		}

		builder.OpenComponent<SeriesPlotLegend>(6);
		builder.AddAttribute(7, "Plot", Plot);
		builder.AddAttribute(8, "ReadOnly", ReadOnly);
		builder.AddAttribute(9, "Compact", Compact);
		// Legend clicks go to ToggleSeries, and the legend receives the live visible set so it can
		// mark which series are shown.
		builder.AddAttribute(10, "SeriesClicked", EventCallback.Factory.Create<DataPlotSeriesModel>(this, ToggleSeries));
		builder.AddAttribute(11, "VisibleSeries", (ISet<DataPlotSeriesModel>)visibleSeries);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenComponent<LoadingOverlay>(12);
		// The overlay shows loading until the data source is initialised and idle, and no-data
		// when HasData is false.
		builder.AddAttribute(13, "Loading", DataSource.IsLoading || !DataSource.Initialised);
		builder.AddAttribute(14, "NoData", !HasData);
		builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
		{
			if (Selectable)
			{
				// Selectable plots use SelectableGraph, which can report a range to zoom to; plain
				// plots use BlazorPlot. Either one is captured into _plot.
				content.OpenComponent<SelectableGraph>(16);
				content.AddAttribute(17, "Style", PlotStyles);
				content.AddAttribute(18, "OnZoomToRange", EventCallback.Factory.Create<DateRange>(this, ZoomToRange));
				content.AddComponentReferenceCapture(19, value => _plot = (SelectableGraph)value);
				content.CloseComponent();

				if (ShowOverlay)
				{
					// The hover overlay exists only on selectable plots with ShowOverlay set, and
					// lists the visible series plus AdditionalSeries.
					content.OpenComponent<GraphHoverPositioner>(20);
					content.AddAttribute(21, "ChildContent", (RenderFragment)(hover =>
					{
						hover.OpenComponent<GraphValues>(22);
						hover.AddAttribute(23, "Series", Series);
						hover.AddAttribute(24, "AdditionalSeries", AdditionalSeries);
						hover.CloseComponent();
					}));
					content.CloseComponent();
				}
			}
			else
			{
				content.OpenComponent<BlazorPlot>(25);
				content.AddAttribute(26, "Style", PlotStyles);
				content.AddComponentReferenceCapture(27, value => _plot = (BlazorPlot)value);
				content.CloseComponent();
			}

			content.OpenComponent<MediaQuery>(28);
			// On viewports at most 767.98px wide, one control holds every axis; wider screens get
			// separate left and right controls split by IsLeft.
			content.AddAttribute(29, "Media", "(max-width: 767.98px)");
			content.AddAttribute(30, "Matched", (RenderFragment)(matched =>
			{
				matched.OpenComponent<SeriesGraphZoomControls>(31);
				matched.AddAttribute(32, "AxisInfos", axes);
				matched.AddAttribute(33, "IsLeft", true);
				matched.AddAttribute(34, "OnAxisChanged", (Action)OnVerticalAxisChanged);
				matched.AddAttribute(35, "Compact", Compact);
				matched.AddAttribute(36, "IsMobile", true);
				matched.AddAttribute(37, "ShowOverlay", ShowOverlay);
				matched.CloseComponent();
			}));
			content.AddAttribute(38, "Unmatched", (RenderFragment)(unmatched =>
			{
				unmatched.OpenComponent<SeriesGraphZoomControls>(39);
				unmatched.AddAttribute(40, "AxisInfos", axes.Where(o => o.IsLeft).ToList());
				unmatched.AddAttribute(41, "IsLeft", true);
				unmatched.AddAttribute(42, "OnAxisChanged", (Action)OnVerticalAxisChanged);
				unmatched.AddAttribute(43, "Compact", Compact);
				unmatched.AddAttribute(44, "ShowOverlay", ShowOverlay);
				unmatched.CloseComponent();

				unmatched.OpenComponent<SeriesGraphZoomControls>(45);
				unmatched.AddAttribute(46, "AxisInfos", axes.Where(o => !o.IsLeft).ToList());
				unmatched.AddAttribute(47, "IsLeft", false);
				unmatched.AddAttribute(48, "OnAxisChanged", (Action)OnVerticalAxisChanged);
				unmatched.AddAttribute(49, "Compact", Compact);
				unmatched.AddAttribute(50, "ShowOverlay", ShowOverlay);
				unmatched.CloseComponent();
			}));
			content.CloseComponent();
		}));
		builder.CloseComponent();

		builder.CloseElement();
	}
}
