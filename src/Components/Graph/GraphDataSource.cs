/*
 * Loads plot data for one controller's series over a date range and answers point lookups for the
 * graphs. The displayed DateRange can change without a reload; GraphDataState records the range
 * last requested, so SetDateRange reloads only when the two differ. Each load takes a version
 * number and discards its response if a newer load started meanwhile. After a load, each series
 * gets a list of time ranges, one per point, which GetPoint binary-searches with a bare DateTime
 * probe.
 */
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportResultModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Mapping;
using Breezer.Mapping.Utilities;
using Breezer.Web.ApiClient;
using Breezer.Web.UI.Services.DataSource;
using System.Linq;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphDataSource : DataSource
{
    [Inject] public required IClinicalReportWebService _clinicalDataProvider { private get; init; }
    [Inject] public required IBulkDataProvider _bulkDataProvider { private get; init; }
    [Inject] public required IDateRangeProvider _dataRangeProvider { private get; init; }
    protected GraphDataState _state = new GraphDataState();
    private int _loadVersion;
    public IReadOnlyDictionary<Guid, BulkDataResult> DataBySeriesId => _state.DataBySeriesId;
    public AlarmPlotDataResult? AlarmPlotDataResult => _state.AlarmPlotDataResult;
    /// <summary>
    /// Converted from the loaded alarm result on every read; null when no alarm result is loaded.
    /// </summary>
    public AlarmPriorityPlotDataResult? AlarmPriorityPlotDataResult => _state.AlarmPlotDataResult?.ToAlarmPriorityPlotDataResult();

    public Guid ControllerId => _state.ControllerId;

    // Date range displayed in UI. The data range might not match this yet.
    private DateRange _displayedDateRange;
    public DateRange DateRange
    {
        get => _displayedDateRange;
        private set
        {
            _displayedDateRange = value;
            NotifyChanged();
        }
    }
    public HashSet<Guid> SeriesIds => _state.SeriesIds;

    public async Task Initialize(Guid controllerId, IEnumerable<Guid> seriesIds, DateRange? dateRange = null)
	{
		Initialised = false;

        _state.ControllerId = controllerId;
        _state.SeriesIds = seriesIds.ToHashSet();
		// With no explicit range, asks the provider for the widest range covered by the series'
		// data.
		DateRange = dateRange ?? await GetControllerDateRange(controllerId, seriesIds);

		await Refresh();

		Initialised = true;
	}

    private async Task<DateRange> GetControllerDateRange(Guid controllerId, IEnumerable<Guid> seriesIds)
	{
		DateRangeInfo? dateRange = await _dataRangeProvider.GetMaxSeriesDataRange(controllerId, seriesIds.ToList());

		// When the provider has no range, falls back to today's midnight through the current time.
		return dateRange != null ? new DateRange(dateRange.StartDate, dateRange.EndDate) : new DateRange(DateTime.Today, DateTime.Now);
	}

    public virtual async Task SetDateRange(DateRange dateRange, bool reload = true)
    {
        // The displayed range, and its change notification, is updated only when the value
        // differs.
        if(DateRange != dateRange)
        {
            DateRange = dateRange;
        }
        // Reloads only if asked and the loaded range differs; with reload false only the display
        // moves, and a later call with reload true fetches the data.
        if (reload && _state.DateRange != DateRange)
        {
            await Refresh();
        }
    }

    #region Primary Data Series Queries
    public BulkDataPoint GetPoint(Guid seriesId, DateTime dateTime)
	{
        // Throws KeyNotFoundException for a series that was not part of the last load.
        var pointDateRanges = _state.DataRangesBySeriesId[seriesId];
        // The probe compares equal to any range containing dateTime, so BinarySearch finds the
        // point whose range covers it; this relies on the list being ordered by range start.
        var pointRangeIndex = pointDateRanges.BinarySearch(new DataPointAndRangeOrDateTime(dateTime));

        if (pointRangeIndex >= 0)
        {
            return pointDateRanges[pointRangeIndex].Point;
        }
        // Returns a zero-weight trend point when no range covers the time, for example for a
        // series with no values.
        return new TrendDataPoint() { Weight = 0 };
    }

    public IEnumerable<BulkDataPoint> GetPoints(Guid seriesId, DateRange dateRange)
	{
        return GetPoints(seriesId, dateRange.Start, dateRange.End);
    }

    public IEnumerable<BulkDataPoint> GetPoints(Guid seriesId, DateTime start, DateTime end)
    {
       // Both bounds are inclusive.
       return _state.DataBySeriesId[seriesId].Values.Where(v => v.EventDate >= start && v.EventDate <= end);
    }
    #endregion

    public override Task Refresh()
	{
		return LoadAllSeriesData();
	}

	private async Task LoadAllSeriesData()
	{
        IsLoading = true;
        // Captures this load's version; any later load increments the counter before this await
        // completes.
        var loadVersion = ++_loadVersion;
        // Recorded before the request, so SetDateRange treats this range as loaded while the
        // request is pending and does not start a duplicate load.
        _state.DateRange = DateRange;
        var result = await _bulkDataProvider.GetMultiplePlotData(new MultiSeriesDataFilter()
        {
            ControllerId = _state.ControllerId,
            SeriesIds = _state.SeriesIds.ToList(),
            StartDate = _state.Start,
            EndDate = _state.End,
        });
        // A newer load has started; this result is dropped and IsLoading is left to that load.
        if (loadVersion != _loadVersion)
        {
            return;
        }
        _state.DataBySeriesId = result.SeriesBulkData.ToDictionary(d => d.SeriesId, d => d).AsReadOnly();
        _state.DataRangesBySeriesId = result.SeriesBulkData.ToDictionary(d => d.SeriesId, d => CalculatePointDataRanges(d)).AsReadOnly();
        _state.AlarmPlotDataResult = result.AlarmPlotData;

        IsLoading = false;
    }

    private List<DataPointAndRangeOrDateTime> CalculatePointDataRanges(BulkDataResult bulkData)
    {


        if (!bulkData.Values.Any())
        {
            return new List<DataPointAndRangeOrDateTime>();
        }

        // A single point covers the whole loaded window.
        if (bulkData.Values.Count == 1) return new List<DataPointAndRangeOrDateTime>()
        {
            new DataPointAndRangeOrDateTime(new DateRange(_state.Start, _state.End), bulkData.Values.First())
        };

        // Each point's range extends half the gap to its neighbours. With points at 10:00, 10:10
        // and 10:30, the first gets 09:55 to 10:05 and the second runs from one tick after 10:05
        // to 10:20. The last has no next neighbour, so it reuses the distance back to the previous
        // end, giving one tick after 10:20 to 10:40.
        var dataRange = new List<DataPointAndRangeOrDateTime>();
        DateTime rangeStart = DateTime.MinValue;
        for (var i = 0; i < bulkData.Values.Count; i++)
        {
            var item = bulkData.Values[i];

            TimeSpan rangeDuration;
            if (i == bulkData.Values.Count - 1)
            {
                rangeDuration = item.EventDate - rangeStart;
            }
            else
            {
                rangeDuration = (bulkData.Values[i + 1].EventDate - bulkData.Values[i].EventDate) / 2;
            }
            // Starting one tick after the previous end keeps adjacent ranges from sharing an end
            // instant.
            var newRangeStart = i == 0 ? item.EventDate - rangeDuration : rangeStart.AddTicks(1);
            var newRangeEnd = item.EventDate + rangeDuration;
            dataRange.Add(new DataPointAndRangeOrDateTime(new DateRange(newRangeStart, newRangeEnd), bulkData.Values[i]));
            rangeStart = newRangeEnd;
        }
        return dataRange;
    }

}

/// <summary>
/// Holds either a point with its time range or a bare DateTime probe; comparing the two kinds lets
/// List.BinarySearch locate a time among the ranges.
/// </summary>
public readonly struct DataPointAndRangeOrDateTime : IComparable<DataPointAndRangeOrDateTime>
{
    public DateTime? DateTime { get; private init; } = null;
    public DateRange? DateRange { get; private init; } = null;
    public BulkDataPoint? Point { get; private init; } = null;

    public DataPointAndRangeOrDateTime(DateRange dateRange, BulkDataPoint point)
    {
        DateRange = dateRange;
        Point = point;
    }


    public DataPointAndRangeOrDateTime(DateTime dateTime)
    {
        DateTime = dateTime;
    }


    /// <summary>
    /// A probe against a range gives 0 inside it, negative before it and positive after it; range
    /// against range orders by start, and probe against probe by time. Default instances have
    /// neither value and throw.
    /// </summary>
    public int CompareTo(DataPointAndRangeOrDateTime other)
    {
        if (DateTime != null)
        {
            var dateTime = (DateTime)DateTime;
            if (other.DateRange != null)
            {
                return Compare(dateTime, (DateRange)other.DateRange);
            }
            return dateTime.CompareTo(other.DateTime!.Value);
        }
        if (DateRange != null)
        {
            var dateRange = (DateRange)DateRange;
            if (other.DateTime != null)
            {
                // Negated because this side is the range, which reverses the direction of the
                // comparison.
                return -Compare((DateTime)other.DateTime, dateRange);
            }
            return dateRange.Start.CompareTo(other.DateRange!.Value.Start);
        }
        throw new InvalidOperationException("Both DateTime & DateRange are null");
    }

    private static int Compare(DateTime dateTime, DateRange dateRange)
    {
        if (dateRange.Contains(dateTime))
        {
            return 0;
        }
        if (dateTime < dateRange.Start)
        {
            return -1;
        }
        return 1;
    }
}
