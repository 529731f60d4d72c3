/*
 * Shows how many alarm events of each visible priority overlap the graph's selected time point or
 * range, grouped by alarm name. OnInitialized subscribes to data-source property changes and
 * selection-state changes. Those events and every parameter set run Update, which rebuilds the
 * selected range, regroups the alarm points into _displayValues, recomputes hasValues and requests
 * a render. BuildRenderTree then emits one EventValuesForPriority per visible priority that has
 * entries, and Dispose removes both handlers.
 */
using System.ComponentModel;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

[Authorize]
public class EventValues : ComponentBase, IDisposable {
	/// <summary>
	/// Per priority, the alarm names with summed counts, sorted by count descending; cleared and
	/// refilled on every Update.
	/// </summary>
	private Dictionary<AlarmPriority, List<EventDisplayValue>> _displayValues { get; set; } = new Dictionary<AlarmPriority, List<EventDisplayValue>>();
	private DateRange? selectedRange;
	
	[CascadingParameter]
	public GraphSelectState GraphSelectState { get; set; } = null!;

	[CascadingParameter]
	public GraphDataSource DataSource { get; set; } = null!;
	
	[CascadingParameter]
	public HoverDrawSide DrawSide { get; set; }
	
	[Parameter, EditorRequired]
	public HashSet<AlarmPriority> VisibleAlarms { get; set; } = null!;

	/// <summary>
	/// False when every list in _displayValues is empty, in which case only the empty sized wrapper
	/// is rendered.
	/// </summary>
	private bool hasValues = true;

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenElement(0, "event-values-sized-wrapper");
		// The lower-cased name of the cascaded draw side becomes the wrapper's class.
		builder.AddAttribute(1, "class", DrawSide.ToString().ToLower());
		if (hasValues) {
			builder.OpenElement(2, "event-values");
			if (_displayValues != null) {
				// Iterating VisibleAlarms rather than the dictionary keeps the order of the
				// visible set and skips priorities that have no list.
				foreach (var priority in VisibleAlarms) {
					if (_displayValues.ContainsKey(priority) && _displayValues[priority].Count > 0) {
						builder.OpenComponent<EventValuesForPriority>(3);
						builder.AddAttribute(4, "Priority", priority);
						builder.AddAttribute(5, "EventValues", _displayValues[priority]);
						builder.CloseComponent();
					}
				}
			}
			builder.CloseElement();
		}
		builder.CloseElement();
	}
	
	protected override void OnInitialized() {
		DataSource.PropertyChanged += OnPropertyChanged;
		GraphSelectState.StateChanged += SelectChanged;
	}

	protected override void OnParametersSet() {
		Update();
	}

	public void OnPropertyChanged(object? sender, PropertyChangedEventArgs a) => Update();

	public void SelectChanged(object? sender, EventArgs a) => Update();
	
	private void Update() {
		// A start without an end is a single point, kept as the zero-length range start..start; no
		// start clears the range.
		if (GraphSelectState.StartDate != null)
		{
			if (GraphSelectState.EndDate != null) selectedRange = new DateRange(GraphSelectState.StartDate.Value, GraphSelectState.EndDate.Value);
			else selectedRange = new DateRange(GraphSelectState.StartDate.Value, GraphSelectState.StartDate.Value);
		}
		else selectedRange = null;
		
		GetValuesFromDataSource();
		SetHasValues();
		StateHasChanged();
	}

	private void SetHasValues() => hasValues = _displayValues.Values.Where(o => o.Any()).Any();
	
	
	private void GetValuesFromDataSource() {
		_displayValues.Clear();
		
		// With no selection or no alarm points the dictionary stays empty, so SetHasValues makes
		// hasValues false.
		if (selectedRange == null || DataSource.AlarmPlotDataResult?.AlarmPlotDataPoints == null) return;
		
		// Example for one priority: overlapping points A (count 2), A (3) and B (4) become [A: 5,
		// B: 4].
		foreach (var priority in VisibleAlarms) _displayValues[priority] = DataSource.AlarmPlotDataResult.AlarmPlotDataPoints
		                                                                              .Where(o => o.AlarmModel.Priority == priority && o.EventIsOverlappingWith(selectedRange.Value.Start, selectedRange.Value.End))
		                                                                              .GroupBy(o => o.AlarmModel.Name).Select(o => new EventDisplayValue() { AlarmName = o.Key, Count = o.Sum(p => p.Count) }).OrderByDescending(o => o.Count).ToList();
	}

	public void Dispose() {
		DataSource.PropertyChanged -= OnPropertyChanged;
		GraphSelectState.StateChanged -= SelectChanged;
		GC.SuppressFinalize(this);
	}
}
