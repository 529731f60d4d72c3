/*
 * Renders a report's plots as a stack of read-only graphs, with a header for choosing which plots
 * and the alarm track are shown. The parent owns the VisiblePlots set and the AlarmPlotVisible
 * flag. The toggle handlers change them and report back through the matching changed callbacks. A
 * MediaQuery keeps IsMobile current; this switches the header between a dropdown and toggle
 * buttons and is passed to every plotter. Graph selection is shared through a cascaded
 * GraphSelectState that is cleared whenever a different report result arrives, while the vertical
 * zoom state cascades over both the header and the graphs.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SyriTec.DataViewer.Web.UI.Components.Plots;
using Blazored.Modal.Services;
using Blazored.Modal;
using BlazorPro.BlazorSize;
using SyriTec.DataViewer.Web.UI.Utilities;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Components.Graph;
using SyriTec.DataViewer.Web.UI.Pages.Report.Models;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.Shared.Services;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportPlots : ComponentBase
{
	#nullable disable

	/// <summary>
	/// Last report result seen by OnParametersSet, kept only to detect when the cascaded Data
	/// changes.
	/// </summary>
	private ClinicalReportDataResult data;

	[CascadingParameter] public GraphDataSource DataSource { get; set; }

	[CascadingParameter] public ClinicalReportDataResult Data { get; set; }

	[Parameter] public EventCallback<HashSet<DataPlotModel>> VisiblePlotsChanged { get; set; }

	[Parameter] public HashSet<DataPlotModel> VisiblePlots { get; set; }

	[Parameter] public EventCallback<bool> AlarmPlotVisibleChanged { get; set; }

	[Parameter] public bool AlarmPlotVisible { get; set; } = true;

	[Inject] public required IClinicalReportWebService _reportService { private get; init; }

	private bool _isMobile;

	/// <summary>
	/// Setting this re-renders the component, so a media-query change reaches the header and every
	/// plotter at once.
	/// </summary>
	protected bool IsMobile
	{
		get { return _isMobile; }
		set
		{
			_isMobile = value;
			StateHasChanged();
		}
	}
	#nullable restore

	private readonly GraphSelectState graphSelectState = new();

	/// <summary>
	/// Builds a new list on each access. RenderGraphs reads it once per plot, so each plotter
	/// receives its own list of the report's parameter series.
	/// </summary>
	private List<GraphSeries> ParameterSeries => Data.Parameters
		.Select(p => new GraphSeries
		{
			Name = p.Name,
			ShortName = p.ShortName,
			DisplayColour = p.DisplayColour,
			Precision = p.Precision,
			SeriesId = p.SeriesId
		}).ToList();

	private IEnumerable<DataPlotModel> Plots => Data.Plots
		.Select(n => n.Plot);

	private DateRange DataRange => new DateRange(Data.StartAt, Data.EndAt);

	private bool PlotVisible(DataPlotModel plot) => VisiblePlots.Contains(plot);

	/// <summary>
	/// Without this clear, a selection made on one report would still apply to the graphs of the
	/// next report.
	/// </summary>
	protected override void OnParametersSet()
	{
		if (data != Data)
		{
			graphSelectState.Clear();
			data = Data;
		}
	}

	/// <summary>
	/// Changes the parent's set in place and then reports that same instance back. Membership
	/// relies on DataPlotModel equality, so a plot is removed only when it matches an entry in
	/// VisiblePlots.
	/// </summary>
	private async Task TogglePlot(DataPlotModel plot)
	{
		if (VisiblePlots.Contains(plot))
		{
			VisiblePlots.Remove(plot);
		}
		else
		{
			VisiblePlots.Add(plot);
		}

		await VisiblePlotsChanged.InvokeAsync(VisiblePlots);
		StateHasChanged();
	}

	/// <summary>
	/// The parameter is flipped locally, so the parent has to take the new value from
	/// AlarmPlotVisibleChanged. Otherwise the parent's next render passes the old value back in.
	/// </summary>
	private async Task ToggleAlarmPlot()
	{
		AlarmPlotVisible = !AlarmPlotVisible;

		await AlarmPlotVisibleChanged.InvokeAsync(AlarmPlotVisible);
		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "plots");
		builder.AddAttribute(1, "b-4a9yqrmyzy");
		builder.AddMarkupContent(2, "<h2 b-4a9yqrmyzy>Plots</h2>\r\n    ");
		// Numbering here skips the ranges used by RenderHeader (7 to 33) and RenderGraphs (38 to
		// 50).
		builder.OpenComponent<CascadingGraphVerticalZoomState>(3);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(zoomBuilder =>
		{
			zoomBuilder.OpenComponent<StickyHeader>(5);
			zoomBuilder.AddAttribute(6, "ChildContent", (RenderFragment)RenderHeader);
			zoomBuilder.CloseComponent();
			zoomBuilder.AddMarkupContent(34, "\r\n\t\t");
			zoomBuilder.OpenComponent<CascadingGraphSelectState>(35);
			zoomBuilder.AddAttribute(36, "State", graphSelectState);
			zoomBuilder.AddAttribute(37, "ChildContent", (RenderFragment)RenderGraphs);
			zoomBuilder.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(51, "\r\n\r\n");
		// Uses the same 767.98px breakpoint as the header's MediaQuery, and its result feeds
		// IsMobile for the plotters.
		builder.OpenComponent<MediaQuery>(52);
		builder.AddAttribute(53, "Media", "(max-width: 767.98px)");
		builder.AddAttribute(54, "Matches", IsMobile);
		builder.AddAttribute(55, "MatchesChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
		{
			IsMobile = value;
		}));
		builder.CloseComponent();
	}

	private void RenderHeader(RenderTreeBuilder builder)
	{
		builder.OpenElement(7, "header");
		builder.AddAttribute(8, "b-4a9yqrmyzy");
		builder.OpenElement(9, "plot-selection");
		builder.AddAttribute(10, "b-4a9yqrmyzy");
		builder.OpenComponent<MediaQuery>(11);
		builder.AddAttribute(12, "Media", "(max-width: 767.98px)");
		// On narrow screens a single dropdown lists the plots and the alarm toggle.
		builder.AddAttribute(13, "Matched", (RenderFragment)(matched =>
		{
			matched.OpenComponent<DropdownPlotSelect>(14);
			matched.AddAttribute(15, "VisiblePlots", VisiblePlots);
			matched.AddAttribute(16, "Plots", Plots);
			matched.AddAttribute(17, "PlotSelected", new Func<DataPlotModel, Task>(TogglePlot));
			matched.AddAttribute(18, "AlarmSelected", AlarmPlotVisible);
			matched.AddAttribute(19, "ToggleAlarmPlot", new Func<Task>(ToggleAlarmPlot));
			matched.CloseComponent();
		}));
		builder.AddAttribute(20, "Unmatched", (RenderFragment)(unmatched =>
		{
			foreach (DataPlotModel plot in Plots)
			{
				unmatched.OpenComponent<ToggleButton>(21);
				unmatched.AddAttribute(22, "Selected", PlotVisible(plot));
				// The incoming bool is ignored and the click just toggles the plot, so the
				// button's state comes from VisiblePlots on the next render.
				unmatched.AddAttribute(23, "SelectedChanged", EventCallback.Factory.Create<bool>(this, () => TogglePlot(plot)));
				unmatched.AddAttribute(24, "ChildContent", (RenderFragment)(content =>
				{
					content.AddContent(25, plot.Name);
				}));
				unmatched.CloseComponent();
			}

			unmatched.OpenComponent<ToggleButton>(26);
			unmatched.AddAttribute(27, "Selected", AlarmPlotVisible);
			unmatched.AddAttribute(28, "SelectedChanged", EventCallback.Factory.Create<bool>(this, () => ToggleAlarmPlot()));
			unmatched.AddAttribute(29, "ChildContent", (RenderFragment)(content =>
			{
				content.AddContent(30, " Alarms ");
			}));
			unmatched.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(31, "\r\n\t\t\t\t");
		builder.OpenComponent<DateRangeResetButton>(32);
		// Gives the reset button the full start-to-end span of the report.
		builder.AddAttribute(33, "DateRange", DataRange);
		builder.CloseComponent();
		builder.CloseElement();
	}

	private void RenderGraphs(RenderTreeBuilder builder)
	{
		// Hidden plots are still rendered with Visible set to false, so their plotters stay in the
		// tree while toggled off.
		foreach (DataPlotModel plot in Plots)
		{
			builder.OpenComponent<SeriesGraphPlotter>(38);
			builder.AddAttribute(39, "ReadOnly", true);
			builder.AddAttribute(40, "Compact", true);
			builder.AddAttribute(41, "Plot", plot);
			builder.AddAttribute(42, "Visible", PlotVisible(plot));
			builder.AddAttribute(43, "Selectable", true);
			builder.AddAttribute(44, "AdditionalSeries", ParameterSeries);
			builder.AddAttribute(45, "IsMobile", IsMobile);
			// Keys each plotter to its plot, so a plotter keeps its instance when the plot list
			// changes or is reordered.
			builder.SetKey(plot);
			builder.CloseComponent();
		}

		// The alarm track always follows the data plots and depends only on AlarmPlotVisible.
		builder.OpenComponent<EventGraphPlotter>(46);
		builder.AddAttribute(47, "Visible", AlarmPlotVisible);
		builder.AddAttribute(48, "Compact", true);
		builder.AddAttribute(49, "Selectable", true);
		builder.AddAttribute(50, "IsMobile", IsMobile);
		builder.CloseComponent();
	}
}
