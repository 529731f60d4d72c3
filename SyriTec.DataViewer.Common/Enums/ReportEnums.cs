using System.ComponentModel.DataAnnotations;

namespace SyriTec.DataViewer.Common.Enums;

public enum ReportType
{
    Simple,
    Advanced,
}

/// <summary>Length of a report window; see ReportDurationExtensions for the span and label.</summary>
public enum ReportDuration
{
    [Display(Name = "24 Hours")] Day1,
    [Display(Name = "3 Days")] Days3,
    [Display(Name = "1 Week")] Week1,
    [Display(Name = "2 Weeks")] Weeks2,
    [Display(Name = "30 Days")] Days30,
    [Display(Name = "90 Days")] Days90,
}

/// <summary>Latest: the window ends at the newest stored data. MaximumAvailable: the user picks the dates within all stored data.</summary>
public enum ReportDateRangeType
{
    Latest,
    [Display(Name = "Maximum Available")] MaximumAvailable,
}
