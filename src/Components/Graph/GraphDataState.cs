/*
 * Holds the inputs and results of the most recent data load for GraphDataSource. DateRange is the
 * range requested for that load, not the displayed one, and Start and End read from it.
 */
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphDataState
{
    public IReadOnlyDictionary<Guid, BulkDataResult> DataBySeriesId { get; set; }
        = new Dictionary<Guid, BulkDataResult>().AsReadOnly();
    /// <summary>
    /// Per series, the point ranges that GetPoint searches.
    /// </summary>
    public IReadOnlyDictionary<Guid, List<DataPointAndRangeOrDateTime>> DataRangesBySeriesId { get; set; } = new Dictionary<Guid, List<DataPointAndRangeOrDateTime>>().AsReadOnly();
    public AlarmPlotDataResult? AlarmPlotDataResult { get; set; }


    public Guid ControllerId { get; set; }
    public DateRange DateRange { get; set; }
    public DateTime Start => DateRange.Start;
    public DateTime End => DateRange.End;

    public HashSet<Guid> SeriesIds { get; set; } = new HashSet<Guid>();

    public List<ClinicalReportParameterData>? Parameters { get; set; } = null;
}
