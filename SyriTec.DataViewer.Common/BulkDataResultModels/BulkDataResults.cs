using System.Text.Json.Serialization;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.BulkDataResultModels;

public class MultiBulkDataResult
{
    public List<BulkDataResult> SeriesBulkData { get; set; } = new();

    public AlarmPlotDataResult? AlarmPlotData { get; set; }
}

/// <summary>One series' points, ordered by EventDate.</summary>
public class BulkDataResult
{
    public Guid SeriesId { get; set; }

    public DataSeriesType DataType { get; set; }

    public List<BulkDataPoint> Values { get; set; } = new();
}

/// <summary>A stored point: a raw realtime value or a trend aggregate. JSON carries "$type".</summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(TrendDataPoint), "trend")]
[JsonDerivedType(typeof(RealtimeDataPoint), "realtime")]
public abstract class BulkDataPoint
{
    public DateTime EventDate { get; set; }
}

/// <summary>An aggregate over an interval; Weight is the number of samples (0 = no data).</summary>
public class TrendDataPoint : BulkDataPoint
{
    public decimal? Min { get; set; }

    public decimal? Mean { get; set; }

    public decimal? Max { get; set; }

    public int Weight { get; set; }
}

public class RealtimeDataPoint : BulkDataPoint
{
    public decimal? Value { get; set; }
}

/// <summary>The earliest and latest stored time stamps (UTC).</summary>
public class DateRangeInfo
{
    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }
}

public class ImplantDateInfoModel
{
    public DateTime? ImplantDate { get; set; }

    /// <summary>The zone the implant date is read in (the practice's).</summary>
    public string? ImplantDateTimeZoneId { get; set; }
}
