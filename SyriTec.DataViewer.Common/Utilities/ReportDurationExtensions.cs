/*
 * Turns a report duration into the length of its window and its on-screen label. GetDescription
 * reads the [Display] name by reflection and falls back to the value's name, or to its number for
 * an undefined value.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.Utilities;

public static class ReportDurationExtensions
{
    /// <summary>
    /// Fixed day counts: Days30 is always 30 × 24 hours, not a calendar month. A value outside the
    /// enum, e.g. one cast from an int, throws.
    /// </summary>
    public static TimeSpan ToTimeSpan(this ReportDuration duration) => duration switch
    {
        ReportDuration.Day1 => TimeSpan.FromDays(1),
        ReportDuration.Days3 => TimeSpan.FromDays(3),
        ReportDuration.Week1 => TimeSpan.FromDays(7),
        ReportDuration.Weeks2 => TimeSpan.FromDays(14),
        ReportDuration.Days30 => TimeSpan.FromDays(30),
        ReportDuration.Days90 => TimeSpan.FromDays(90),
        _ => throw new ArgumentOutOfRangeException(nameof(duration), duration, null),
    };

    /// <summary>The label from the value's [Display] attribute, e.g. "24 Hours".</summary>
    public static string GetDescription(this ReportDuration duration) =>
        typeof(ReportDuration).GetField(duration.ToString())?.GetCustomAttribute<DisplayAttribute>()?.Name ?? duration.ToString();
}
