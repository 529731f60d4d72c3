using NodaTime;
using SyriTec.DataViewer.Common.BulkDataResultModels;

namespace SyriTec.DataViewer.Common.Utilities;

public static class TimeZoneExtensions
{
    /// <summary>
    /// Reads the wall-clock value as a time in <paramref name="fromZone"/> (UTC when null) and
    /// returns the wall-clock time of the same instant in <paramref name="toZone"/> (UTC when null).
    /// A local time that falls in a gap is moved forward, and an ambiguous one takes the earlier
    /// offset. DateTime.MinValue and MaxValue (a bound not set) are returned as they are.
    /// </summary>
    public static DateTime ToTimeZone(this DateTime value, DateTimeZone toZone, DateTimeZone? fromZone = null)
    {
        if (value == DateTime.MinValue || value == DateTime.MaxValue) return value;
        toZone ??= DateTimeZone.Utc;
        fromZone ??= DateTimeZone.Utc;
        var instant = LocalDateTime.FromDateTime(value).InZoneLeniently(fromZone).ToInstant();
        var local = instant.InZone(toZone).LocalDateTime.ToDateTimeUnspecified();
        return DateTime.SpecifyKind(local, toZone == DateTimeZone.Utc ? DateTimeKind.Utc : DateTimeKind.Unspecified);
    }

    public static DateTime? ToTimeZone(this DateTime? value, DateTimeZone toZone, DateTimeZone? fromZone = null)
    {
        return value?.ToTimeZone(toZone, fromZone);
    }

    /// <summary>Both ends converted as by <see cref="ToTimeZone(DateTime, DateTimeZone, DateTimeZone?)"/>; a new object.</summary>
    public static DateRangeInfo ToTimeZone(this DateRangeInfo value, DateTimeZone toZone, DateTimeZone? fromZone = null)
    {
        return new DateRangeInfo
        {
            StartDate = value.StartDate.ToTimeZone(toZone, fromZone),
            EndDate = value.EndDate.ToTimeZone(toZone, fromZone),
        };
    }

    /// <summary>The zone's id with its offset from UTC now, e.g. "Australia/Sydney (UTC+10:00)".</summary>
    public static string DisplayString(this DateTimeZone zone)
    {
        var offset = zone.GetUtcOffset(SystemClock.Instance.GetCurrentInstant());
        return $"{zone.Id} (UTC{offset:m})";
    }
}
