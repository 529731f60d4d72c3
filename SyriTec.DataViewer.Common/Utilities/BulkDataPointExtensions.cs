using SyriTec.DataViewer.Common.BulkDataResultModels;

namespace SyriTec.DataViewer.Common.Utilities;

public static class BulkDataPointExtensions
{
    /// <summary>
    /// Aggregates points into one: the lowest Min, the highest Max, the weight-weighted Mean and
    /// the summed Weight. A realtime value counts as one sample; points without data are skipped.
    /// No data gives Weight 0. EventDate is the first point's.
    /// </summary>
    public static TrendDataPoint Sum(this IEnumerable<BulkDataPoint> points)
    {
        var result = new TrendDataPoint { Weight = 0 };
        decimal weightedMean = 0;
        bool first = true;
        foreach (var point in points)
        {
            if (first)
            {
                result.EventDate = point.EventDate;
                first = false;
            }

            var (min, mean, max, weight) = point switch
            {
                TrendDataPoint t => (t.Min, t.Mean, t.Max, t.Weight),
                RealtimeDataPoint r => (r.Value, r.Value, r.Value, r.Value.HasValue ? 1 : 0),
                _ => (null, null, null, 0),
            };
            if (weight <= 0 || mean is null)
                continue;

            result.Min = result.Min is null || (min ?? mean) < result.Min ? min ?? mean : result.Min;
            result.Max = result.Max is null || (max ?? mean) > result.Max ? max ?? mean : result.Max;
            weightedMean += mean.Value * weight;
            result.Weight += weight;
        }

        result.Mean = result.Weight > 0 ? weightedMean / result.Weight : null;
        return result;
    }
}
