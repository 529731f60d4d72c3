/*
 * Checks ToTimeZone from UTC into Sydney across daylight saving, back from Sydney to UTC, and on
 * null.
 */
using NodaTime;
using SyriTec.DataViewer.Common.Utilities;

namespace SyriTec.DataViewer.Tests;

public class TimeZoneTests
{
    private static readonly DateTimeZone Sydney = DateTimeZoneProviders.Tzdb["Australia/Sydney"];

    [Fact]
    public void ConvertsBetweenZonesAcrossDaylightSaving()
    {
        // January is summer time in Sydney (UTC+11), July is standard time (UTC+10).
        Assert.Equal(new DateTime(2024, 1, 1, 11, 0, 0), new DateTime(2024, 1, 1, 0, 0, 0).ToTimeZone(Sydney));
        Assert.Equal(new DateTime(2024, 7, 1, 10, 0, 0), new DateTime(2024, 7, 1, 0, 0, 0).ToTimeZone(Sydney));
        // With two zones the first is the target and the second the source: 10:00 Sydney in July
        // is 00:00 UTC.
        Assert.Equal(new DateTime(2024, 7, 1, 0, 0, 0), new DateTime(2024, 7, 1, 10, 0, 0).ToTimeZone(DateTimeZone.Utc, Sydney));
        Assert.Null(((DateTime?)null).ToTimeZone(Sydney));
    }
}
