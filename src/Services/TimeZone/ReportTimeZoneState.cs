/*
 * Holds the candidate time zones for a report; TimeZone picks the first one set, in the order
 * custom, practice, user, then UTC.
 */
using NodaTime;
using NodaTime.TimeZones;
using System;

namespace SyriTec.DataViewer.Web.UI.Services.TimeZone;

/// <summary>
/// Hold the various time zones that reports use. 
/// </summary>
public class ReportTimeZoneState
{
    public DateTimeZone? CustomTimeZone { get; set; }
    public DateTimeZone? PracticeTimeZone { get; set; }
    public DateTimeZone? UserTimeZone { get; set; }
    public DateTimeZone TimeZone => CustomTimeZone ?? PracticeTimeZone ?? UserTimeZone ?? DateTimeZone.Utc;
    public DateTime? ImplantDate { get; set; }
    /// <summary>
    /// Uses only the practice zone, and is null when none has been set.
    /// </summary>
    public DateTimeZone ImplantDateTimeZone => PracticeTimeZone!;
}
