/*
 * Converts the visible UTC OLE range to wall-clock times in Zone and takes the finest entry in
 * Steps whose estimated tick count fits the axis length at TickSpacing pixels per tick. It then
 * walks from a rounded local start to the end and maps each local time back to a UTC OLE position.
 * PlotStyling sets Zone and TickSpacing on an existing instance, so they can change between
 * Regenerate calls. Ticks keeps the last result.
 */
using System.Globalization;
using NodaTime;
using ScottPlot;

namespace SyriTec.DataViewer.Plotting;

/// <summary>
/// Date ticks for an axis whose coordinates are UTC OLE Automation dates, placed at round wall-clock
/// times of <see cref="Zone"/> and labelled in it: "HH:mm" (seconds when needed) with the date on a
/// second line at the first tick and wherever the day changes; for day steps the date, with the year
/// on a second line at the first tick and at each new year.
/// </summary>
internal sealed class ZonedDateTickGenerator(DateTimeZone zone, float tickSpacing) : ITickGenerator
{
    /// <summary>
    /// These run from finest to coarsest, and Regenerate takes the first one that fits, so the
    /// order matters.
    /// </summary>
    private static readonly Period[] Steps =
    [
        Period.FromSeconds(1), Period.FromSeconds(2), Period.FromSeconds(5), Period.FromSeconds(10),
        Period.FromSeconds(15), Period.FromSeconds(30), Period.FromMinutes(1), Period.FromMinutes(2),
        Period.FromMinutes(5), Period.FromMinutes(10), Period.FromMinutes(15), Period.FromMinutes(30),
        Period.FromHours(1), Period.FromHours(2), Period.FromHours(3), Period.FromHours(6),
        Period.FromHours(12), Period.FromDays(1), Period.FromDays(2), Period.FromDays(7),
        Period.FromDays(14), Period.FromMonths(1), Period.FromMonths(3), Period.FromMonths(6),
        Period.FromYears(1),
    ];

    public DateTimeZone Zone { get; set; } = zone;

    public float TickSpacing { get; set; } = tickSpacing;

    public Tick[] Ticks { get; set; } = [];

    public int MaxTickCount { get; set; } = 1000;

    public void Regenerate(CoordinateRange range, Edge edge, PixelLength size, Paint paint, LabelStyle labelStyle)
    {
        // An empty or inverted range gives no ticks, and so does one outside what
        // DateTime.FromOADate accepts (about -657435 to 2958465).
        if (!(range.Max > range.Min) || range.Min < -600000 || range.Max > 2900000)
        {
            Ticks = [];
            return;
        }
        var start = ToLocal(range.Min);
        var end = ToLocal(range.Max);
        // For example, 800 px at a spacing of 100 wants 8 ticks, while a 40 px axis gives 0, which
        // is raised to 2.
        var wanted = Math.Clamp((int)(size.Length / TickSpacing), 2, MaxTickCount);
        // For a 24-hour range wanting 8 ticks, 1 h gives 24 and 2 h gives 12, so 3 h (exactly 8)
        // is chosen. If even one year is too fine, the yearly step is used anyway.
        var step = Steps.FirstOrDefault(s => Count(start, end, s) <= wanted) ?? Steps[^1];
        var ticks = new List<Tick>();
        LocalDate? lastDate = null;
        // The loop stops once the list exceeds MaxTickCount, so it can hold MaxTickCount + 1
        // ticks.
        for (var t = Floor(start, step); t <= end && ticks.Count <= MaxTickCount; t += step)
        {
            if (t < start)
                continue;
            // AtLeniently moves local times that fall in a daylight-saving gap forward and gives
            // repeated times their earlier offset.
            var position = Zone.AtLeniently(t).ToInstant().ToDateTimeUtc().ToOADate();
            // The first tick always counts as a new date, because null differs from any date.
            ticks.Add(new Tick(position, Label(t, step, lastDate == null, lastDate != t.Date)));
            lastDate = t.Date;
        }
        Ticks = ticks.ToArray();
    }

    private LocalDateTime ToLocal(double oaDate) =>
        Instant.FromDateTimeUtc(DateTime.SpecifyKind(DateTime.FromOADate(oaDate), DateTimeKind.Utc)).InZone(Zone).LocalDateTime;

    private static double Count(LocalDateTime start, LocalDateTime end, Period step)
    {
        var span = (end.ToDateTimeUnspecified() - start.ToDateTimeUnspecified()).TotalSeconds;
        // Months are taken as 30.44 days and years as 365.25 days, so the count is only an
        // estimate.
        var stepSeconds = step.Months * 30.44 * 86400 + step.Years * 365.25 * 86400 + step.Days * 86400.0
                          + step.Hours * 3600.0 + step.Minutes * 60.0 + step.Seconds;
        return span / stepSeconds;
    }

    /// <summary>The last round value of <paramref name="step"/> at or before <paramref name="t"/>.</summary>
    private static LocalDateTime Floor(LocalDateTime t, Period step)
    {
        if (step.Years > 0)
            return new LocalDateTime(t.Year, 1, 1, 0, 0);
        if (step.Months > 0)
            return new LocalDateTime(t.Year, (t.Month - 1) / step.Months * step.Months + 1, 1, 0, 0);
        // Both 7-day and 14-day steps snap to the Monday on or before t.
        if (step.Days % 7 == 0 && step.Days > 0)
            return t.Date.With(DateAdjusters.PreviousOrSame(IsoDayOfWeek.Monday)).AtMidnight();
        if (step.Days > 0)
            return t.Date.AtMidnight();
        var stepSeconds = step.Hours * 3600 + step.Minutes * 60 + step.Seconds;
        var secondOfDay = t.TimeOfDay.Hour * 3600 + t.TimeOfDay.Minute * 60 + t.TimeOfDay.Second;
        // For a 15-minute step at 10:37:20: 38240/900 = 42, and 42*900 = 37800, which gives 10:30.
        return t.Date.AtMidnight().PlusSeconds(secondOfDay / stepSeconds * stepSeconds);
    }

    private static string Label(LocalDateTime t, Period step, bool first, bool newDate)
    {
        var c = CultureInfo.InvariantCulture;
        var value = t.ToDateTimeUnspecified();
        if (step.Years > 0)
            return value.ToString("yyyy", c);
        if (step.Months > 0)
            return value.ToString("MMM yyyy", c);
        // The year appears at the first tick, or when the day falls within the first step.Days
        // days of January. With 7-day steps on Mondays, that is one tick per year.
        if (step.Days > 0)
            return value.ToString("dd MMM", c) + (first || (t.Month == 1 && t.Day <= step.Days) ? "\n" + t.Year : "");
        var time = value.ToString(step.Minutes == 0 && step.Hours == 0 ? "HH:mm:ss" : "HH:mm", c);
        return newDate ? time + "\n" + value.ToString("dd MMM", c) : time;
    }
}
