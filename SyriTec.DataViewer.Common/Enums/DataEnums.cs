using System.ComponentModel.DataAnnotations;

namespace SyriTec.DataViewer.Common.Enums;

/// <summary>Continuous series are measured values; Discrete ones are states or settings that hold until changed.</summary>
public enum DataSeriesType
{
    Continuous,
    Discrete,
}

/// <summary>How a plot draws a series: a line through the means, markers only, a step line, or a min–max band around the mean line.</summary>
public enum TrendDisplayType
{
    Line,
    Points,
    Step,
    [Display(Name = "Min/Max Range")] Range,
}

/// <summary>The plot colours; each has a light- and a dark-theme shade (see DataSeriesColorExtensions).</summary>
public enum DataSeriesColor
{
    Blue,
    Orange,
    Green,
    Red,
    Purple,
    Brown,
    Pink,
    Grey,
    Olive,
    Cyan,
}

public enum DataPageType
{
    [Display(Name = "Trend Data")] TrendData,
    Trends,
    [Display(Name = "Daily Plot")] DailyPlot,
}

/// <summary>The kind of data in an uploaded controller file; see FileImportTypeHelper.</summary>
public enum FileImportType
{
    RawDataFile,
    Realtime,
    Event,
    Trend,
}
