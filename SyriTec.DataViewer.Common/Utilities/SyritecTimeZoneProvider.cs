using NodaTime;
using NodaTime.TimeZones;

namespace SyriTec.DataViewer.Common.Utilities;

/// <summary>Time zones by IANA (tzdb) id, as stored on practices and users.</summary>
public static class SyritecTimeZoneProvider
{
    private static List<DateTimeZone>? _common;
    private static List<DateTimeZone>? _all;

    /// <summary>The zone with this id, or null for a null, empty or unknown id.</summary>
    public static DateTimeZone? GetTimeZoneFor(string? timeZoneId) =>
        string.IsNullOrWhiteSpace(timeZoneId) ? null : DateTimeZoneProviders.Tzdb.GetZoneOrNull(timeZoneId);

    /// <summary>
    /// Zones sorted by id. <paramref name="commonOnly"/>: only the zones with a place in the tzdb
    /// location table (one per region, no aliases or "Etc/" zones) plus UTC; otherwise every id.
    /// </summary>
    public static List<DateTimeZone> GetTimeZones(bool commonOnly = false)
    {
        var list = commonOnly ? _common ??= Load(true) : _all ??= Load(false);
        return list.ToList();
    }

    private static List<DateTimeZone> Load(bool commonOnly)
    {
        var ids = commonOnly
            ? (TzdbDateTimeZoneSource.Default.ZoneLocations ?? []).Select(l => l.ZoneId).Append("UTC")
            : DateTimeZoneProviders.Tzdb.Ids;
        return ids.Distinct().Order(StringComparer.Ordinal)
            .Select(DateTimeZoneProviders.Tzdb.GetZoneOrNull).OfType<DateTimeZone>().ToList();
    }
}
