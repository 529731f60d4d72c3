// Stand-in for the DataViewer web API server (not part of this repository's product): windows, buckets and ranges over the stored values and events.
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;

namespace DataViewerApi;

public static class DataQueries
{
    /// <summary>At most this many buckets per window.</summary>
    public const int MaxBuckets = 300;

    private static readonly int[] StepSeconds = [1, 2, 5, 10, 15, 30, 60, 120, 300, 600, 900, 1800, 3600, 7200, 10800, 21600, 43200, 86400];

    /// <summary>The smallest round bucket (1 s, 2 s, 5 s … 1 h, 2 h, 3 h, 6 h, 12 h, whole days) that cuts the window into at most <see cref="MaxBuckets"/>.</summary>
    public static TimeSpan Step(DateTime start, DateTime end)
    {
        var seconds = Math.Max(1, (end - start).TotalSeconds / MaxBuckets);
        foreach (var step in StepSeconds)
            if (step >= seconds)
                return TimeSpan.FromSeconds(step);
        return TimeSpan.FromDays(Math.Ceiling(seconds / 86400));
    }

    public static DateTime BucketStart(DateTime time, TimeSpan step) => new(time.Ticks - time.Ticks % step.Ticks, DateTimeKind.Utc);

    /// <summary>The values with start ≤ time ≤ end (either bound may be open), in time order.</summary>
    public static IEnumerable<Point> Window(IReadOnlyList<Point> points, DateTime? start, DateTime? end)
    {
        int lo = 0, hi = points.Count;
        if (start is { } from)
        {
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (points[mid].Time < from) lo = mid + 1; else hi = mid;
            }
        }
        for (int i = lo; i < points.Count && (end is null || points[i].Time <= end); i++)
            yield return points[i];
    }

    /// <summary>
    /// One series' values in the window: a Trend series as one TrendDataPoint (min, mean, max,
    /// weight = count) per non-empty bucket, stamped with the bucket's start; a Realtime series as
    /// its values. Discrete = the series feeds a setting mapping. An unknown series gives no values.
    /// </summary>
    public static BulkDataResult Series(Store s, Guid controllerId, Guid seriesId, DateTime start, DateTime end, TimeSpan step)
    {
        var series = s.DataSeries.Find(seriesId);
        var points = Window(s.PointsOf(controllerId, seriesId), start, end);
        var result = new BulkDataResult
        {
            SeriesId = seriesId,
            DataType = s.SettingMappings.Any(m => m.SourceSeriesId == seriesId) ? DataSeriesType.Discrete : DataSeriesType.Continuous,
        };
        if (series is null)
            return result;
        result.Values = series.Kind == FileImportType.Realtime
            ? points.Select(p => (BulkDataPoint)new RealtimeDataPoint { EventDate = p.Time, Value = p.Value }).ToList()
            : Buckets(points, step).Select(b => (BulkDataPoint)b).ToList();
        return result;
    }

    public static IEnumerable<TrendDataPoint> Buckets(IEnumerable<Point> points, TimeSpan step) =>
        points.GroupBy(p => BucketStart(p.Time, step)).Select(g => new TrendDataPoint
        {
            EventDate = g.Key,
            Min = g.Min(p => p.Value),
            Max = g.Max(p => p.Value),
            Mean = g.Average(p => p.Value),
            Weight = g.Count(),
        });

    public static IEnumerable<EventRow> Events(Store s, Guid controllerId, DateTime? start, DateTime? end) =>
        s.Events.Where(e => e.ControllerId == controllerId && (start is null || e.Timestamp >= start) && (end is null || e.Timestamp <= end))
            .OrderBy(e => e.Timestamp);

    /// <summary>How often each alarm occurred in each bucket of the window.</summary>
    public static AlarmPlotDataResult Alarms(Store s, Guid controllerId, DateTime start, DateTime end, TimeSpan step)
    {
        var mappings = s.MappingsByCode();
        return new AlarmPlotDataResult
        {
            AlarmPlotDataPoints = Events(s, controllerId, start, end)
                .GroupBy(e => (Alarm: s.AlarmOf(e, mappings), Start: BucketStart(e.Timestamp, step)))
                .Select(g => new AlarmPlotDataPoint { AlarmModel = g.Key.Alarm, StartDate = g.Key.Start, EndDate = g.Key.Start + step, Count = g.Count() })
                .ToList(),
        };
    }

    public static List<EventDataPoint> EventPoints(Store s, Guid controllerId, DateTime? start, DateTime? end)
    {
        var mappings = s.MappingsByCode();
        return Events(s, controllerId, start, end).Select(e => new EventDataPoint { EventDate = e.Timestamp, Alarm = s.AlarmOf(e, mappings) }).ToList();
    }

    /// <summary>The earliest and latest of the times, or null when there are none.</summary>
    public static DateRangeInfo? Range(IEnumerable<DateTime> times)
    {
        DateTime? min = null, max = null;
        foreach (var t in times)
        {
            if (min is null || t < min) min = t;
            if (max is null || t > max) max = t;
        }
        return min is null ? null : new DateRangeInfo { StartDate = min.Value, EndDate = max!.Value };
    }

    public static IEnumerable<DateTime> SeriesTimes(Store s, Guid controllerId, IEnumerable<Guid> seriesIds, DateTime? start = null, DateTime? end = null) =>
        seriesIds.SelectMany(id => Window(s.PointsOf(controllerId, id), start, end).Select(p => p.Time));

    /// <summary>Times of every stored value and event of the controller.</summary>
    public static IEnumerable<DateTime> ControllerTimes(Store s, Guid controllerId, DateTime? start = null, DateTime? end = null) =>
        SeriesTimes(s, controllerId, s.Points.Keys.Where(k => k.Controller == controllerId).Select(k => k.Series), start, end)
            .Concat(Events(s, controllerId, start, end).Select(e => e.Timestamp));
}
