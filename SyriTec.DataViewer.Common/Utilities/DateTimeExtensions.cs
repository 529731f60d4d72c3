using System.Globalization;
using NodaTime;

namespace SyriTec.DataViewer.Common.Utilities;

/// <summary>
/// The product's one date format, invariant culture: "dd MMM yyyy HH:mm:ss" (e.g. "05 Mar 2025
/// 14:07:09"); date only "dd MMM yyyy"; time only "HH:mm:ss". The value is formatted as it is (its
/// wall-clock time); convert it with ToTimeZone first.
/// </summary>
public static class DateTimeExtensions
{
    public const string DateFormat = "dd MMM yyyy";
    public const string TimeFormat = "HH:mm:ss";

    public static string ToSyritecStringFormat(this DateTime value, bool dateOnly = false, bool timeOnly = false)
    {
        var format = dateOnly ? DateFormat : timeOnly ? TimeFormat : DateFormat + " " + TimeFormat;
        return value.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// As above, for a wall-clock value that is already in <paramref name="timeZone"/>; a date-time
    /// (not date or time only) gets that zone's abbreviation at that time, e.g. "05 Mar 2025
    /// 14:07:09 GMT". A null zone adds nothing.
    /// </summary>
    public static string ToSyritecStringFormat(this DateTime value, DateTimeZone? timeZone, bool dateOnly, bool timeOnly)
    {
        var text = value.ToSyritecStringFormat(dateOnly, timeOnly);
        if (timeZone is null || dateOnly || timeOnly)
            return text;
        var interval = timeZone.GetZoneInterval(LocalDateTime.FromDateTime(value).InZoneLeniently(timeZone).ToInstant());
        return text + " " + interval.Name;
    }
}
