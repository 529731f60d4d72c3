/*
 * Shows the min, mean and max of each graph series at the selected time point or over the selected
 * range. Primary series are listed first, followed by additional series that are not already
 * primary, which are rendered as non-primary rows. Data-source property changes and selection
 * changes run Update, which rebuilds the range, refills DisplayValuesByGraphSeriesId by series id
 * and re-renders. Dispose unhooks both handlers.
 */
using System.ComponentModel;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

[Authorize]
public class GraphValues : ComponentBase, IDisposable {

    [Parameter, EditorRequired]
    public List<GraphSeries> Series { get; set; } = new List<GraphSeries>();
    
    [Parameter]
    public List<GraphSeries> AdditionalSeries { get; set; } = new List<GraphSeries>();

    /// <summary>
    /// AdditionalSeries without any id that is already in Series, so that no series is rendered
    /// twice.
    /// </summary>
    private List<GraphSeries> additionalSeries { get; set; } = new List<GraphSeries>();

    /// <summary>
    /// A series with no entry here is passed a null Value, and GraphValue then shows "-".
    /// </summary>
    private readonly Dictionary<Guid, GraphSeriesDisplayValue> DisplayValuesByGraphSeriesId = new Dictionary<Guid, GraphSeriesDisplayValue>();

    [CascadingParameter]
    public GraphSelectState GraphSelectState { get; set; } = null!;

    [CascadingParameter]
    public GraphDataSource DataSource { get; set; } = null!;

    private DateRange? selectedRange;

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "graph-values");
        builder.AddMarkupContent(1, "<span class=\"header\">Min</span>\r\n    ");
        // The mean column header is x with a combining macron.
        builder.AddMarkupContent(2, "<span class=\"header\">x&#772;</span>\r\n    ");
        builder.AddMarkupContent(3, "<span class=\"header\">Max</span>");
        foreach (var series in Series) {
            var value = DisplayValuesByGraphSeriesId.GetValueOrDefault(series.SeriesId);
            builder.OpenComponent<GraphValue>(4);
            builder.AddAttribute(5, "Series", series);
            builder.AddAttribute(6, "Value", value);
            builder.CloseComponent();
        }
        foreach (var series in additionalSeries) {
            var value = DisplayValuesByGraphSeriesId.GetValueOrDefault(series.SeriesId);
            builder.OpenComponent<GraphValue>(7);
            builder.AddAttribute(8, "Series", series);
            builder.AddAttribute(9, "Value", value);
            builder.AddAttribute(10, "Primary", false);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    protected override void OnInitialized() {
        DataSource.PropertyChanged += OnPropertyChanged;
        GraphSelectState.StateChanged += SelectChanged;
    }

    protected override void OnParametersSet() {
        if (AdditionalSeries == null || !AdditionalSeries.Any()) {
            additionalSeries = new List<GraphSeries>();
            return;
        }

        // Filters by SeriesId, so an additional series that duplicates a primary one is dropped.
        additionalSeries = AdditionalSeries.Where(additionalSeries => !Series.Any(s => additionalSeries.SeriesId == s.SeriesId)).ToList();
        Update();
    }

    public void OnPropertyChanged(object? sender, PropertyChangedEventArgs a) => Update();

    public void SelectChanged(object? sender, EventArgs a) => Update();
    
    private void Update() {
        if (GraphSelectState.StartDate != null)
        {
            if (GraphSelectState.EndDate != null) selectedRange = new DateRange(GraphSelectState.StartDate.Value, GraphSelectState.EndDate.Value);
            else selectedRange = new DateRange(GraphSelectState.StartDate.Value, GraphSelectState.StartDate.Value);
        }
        else selectedRange = null;
        
        GetValuesFromDataSource();
        StateHasChanged();
    }

    private void GetValuesFromDataSource() {
        if (selectedRange == null) {
            DisplayValuesByGraphSeriesId.Clear();
            return;
        }
        
        DisplayValuesByGraphSeriesId.Clear();
        // Distinct computes a shared id once, even when it appears in both lists.
        foreach (var graphSelectId in Series.Concat(additionalSeries).Select(gs => gs.SeriesId).Distinct()) {
            TrendDataPoint data;
            // A zero-length range means a single point. A TrendDataPoint from GetPoint is used as
            // is; otherwise the RealtimeDataPoint's value becomes min, max and mean with a weight
            // of 1.
            if (selectedRange.Value.Start == selectedRange.Value.End) {
                var point = DataSource.GetPoint(graphSelectId, selectedRange.Value.Start);
                data = point as TrendDataPoint ?? 
                    new TrendDataPoint() {
                        Min = (point as RealtimeDataPoint)!.Value,
                        Max = (point as RealtimeDataPoint)!.Value,
                        Mean = (point as RealtimeDataPoint)!.Value,
                        Weight = 1
                    };
            } else {
                // The points in the range are combined by Sum into one TrendDataPoint.
                data = DataSource.GetPoints(graphSelectId, selectedRange.Value).Sum();
            }

            // A weight of 0 means there is no data, so min, mean and max are all stored as null.
            DisplayValuesByGraphSeriesId[graphSelectId] = new GraphSeriesDisplayValue() {
                Min = data.Weight > 0 ? (decimal?)data.Min : null,
                Mean = data.Weight > 0 ? (decimal?)data.Mean : null,
                Max = data.Weight > 0 ? (decimal?)data.Max : null
            };
        }
    }
    
    public void Dispose() {
        DataSource.PropertyChanged -= OnPropertyChanged;
        GraphSelectState.StateChanged -= SelectChanged;
        GC.SuppressFinalize(this);
    }
}
