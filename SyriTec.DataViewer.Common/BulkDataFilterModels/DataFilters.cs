namespace SyriTec.DataViewer.Common.BulkDataFilterModels;

/// <summary>A controller's data, optionally bounded (UTC; null = unbounded).</summary>
public class ControllerDataFilter
{
    public Guid ControllerId { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }
}

/// <summary>Several series of one controller over one window (UTC).</summary>
public class MultiSeriesDataFilter
{
    public Guid ControllerId { get; set; }

    public List<Guid> SeriesIds { get; set; } = new();

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }
}

/// <summary>One series of one controller, optionally bounded (UTC).</summary>
public class SeriesDataFilter
{
    public Guid ControllerId { get; set; }

    public Guid SeriesId { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }
}
