// Stand-in for the DataViewer web API server (not part of this repository's product): the stored rows (entities).
using SyriTec.DataViewer.Common.Enums;

namespace DataViewerApi;

public abstract class Row
{
    public Guid Id { get; set; } = Guid.NewGuid();
}

public sealed class UserRow : Row
{
    public string Email { get; set; } = "";
    public string FirstName { get; set; } = "";
    public string LastName { get; set; } = "";
    /// <summary>Internal (SyriTec) staff; otherwise a practice user of PracticeId.</summary>
    public bool IsStaff { get; set; }
    public bool IsAdmin { get; set; }
    public bool UploadOnly { get; set; }
    public Guid? PracticeId { get; set; }
    /// <summary>False from the invite until the user's first request.</summary>
    public bool Active { get; set; }
    public string? TimeZoneId { get; set; }
    public bool ReceiveEmailNotifications { get; set; }
    public Guid? AvatarDocumentId { get; set; }
    public string? AvatarColour { get; set; }
}

/// <summary>A mail the real server would send (invites, password resets); recorded, never sent.</summary>
public sealed record OutboxMail(DateTime SentAt, string To, string Subject, string Body);

public sealed class PracticeRow : Row
{
    public string Name { get; set; } = "";
    public string? TimeZoneId { get; set; }
}

public sealed class PatientRow : Row
{
    public string Identifier { get; set; } = "";
    public Guid PracticeId { get; set; }
    public Guid? ControllerId { get; set; }
    /// <summary>A date (midnight) in the practice's time zone.</summary>
    public DateTime? ImplantDate { get; set; }
}

public sealed class ControllerRow : Row
{
    public string SerialNumber { get; set; } = "";
    public string? Notes { get; set; }
    /// <summary>Set by the soft delete: uploads are refused and lists hide it until it is removed.</summary>
    public bool Deleting { get; set; }
}

public sealed class AllocationRow : Row
{
    public Guid ControllerId { get; set; }
    public Guid PracticeId { get; set; }
    public DateTime DateAssigned { get; set; }
    public DateTime? DateRemoved { get; set; }
}

public sealed class PumpRow : Row
{
    public string Name { get; set; } = "";
    public string SerialNumber { get; set; } = "";
    public string? Notes { get; set; }
}

public sealed class DataPageRow : Row
{
    public string Name { get; set; } = "";
    public bool IsReadOnly { get; set; }
    public DataPageType PageType { get; set; }
}

public sealed class DataPlotRow : Row
{
    public string Name { get; set; } = "";
    public Guid PageId { get; set; }
    public int Order { get; set; }
}

public sealed class DataPlotSeriesRow : Row
{
    public Guid PlotId { get; set; }
    public Guid SeriesId { get; set; }
    public string Name { get; set; } = "";
    public string? ShortName { get; set; }
    public int Precision { get; set; }
    public DataSeriesColor Color { get; set; }
    public TrendDisplayType DisplayType { get; set; }
    public bool IsSelectedByDefault { get; set; }
}

/// <summary>A series named in uploaded files; Kind (Trend or Realtime) comes from the file that first named it.</summary>
public sealed class DataSeriesRow : Row
{
    public string Name { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string ShortName { get; set; } = "";
    public string Units { get; set; } = "";
    public int Precision { get; set; } = 2;
    public FileImportType Kind { get; set; }
}

public sealed class StandardUnitRow : Row
{
    public string Name { get; set; } = "";
}

public sealed class AlarmMappingRow : Row
{
    public int Code { get; set; }
    public int Index { get; set; }
    public string GenericName { get; set; } = "";
    public string? EngineeringName { get; set; }
    public AlarmPriority Priority { get; set; }
}

public sealed class SettingMappingRow : Row
{
    public string SettingName { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string? GroupName { get; set; }
    public Guid? SourceSeriesId { get; set; }
    public string? DisplayUnits { get; set; }
    public string? DefaultValue { get; set; }
}

/// <summary>Per-use display overrides of a series (null = the series' own value).</summary>
public abstract class SeriesUseRow : Row
{
    public Guid SeriesId { get; set; }
    public int DisplayOrder { get; set; }
    public string? DisplayName { get; set; }
    public string? DisplayShortName { get; set; }
    public string? DisplayUnits { get; set; }
    public TrendDisplayType? DisplayType { get; set; }
    public int? DisplayPrecision { get; set; }
}

public sealed class ReportParameterRow : SeriesUseRow
{
    public string? DisplayClass { get; set; }
    public string? DisplayColour { get; set; }
}

public sealed class ReportPlotSeriesRow : SeriesUseRow
{
    public bool IsSelectedByDefault { get; set; }
    public DataSeriesColor Color { get; set; }
    public decimal? MinPlotLimit { get; set; }
    public decimal? MaxPlotLimit { get; set; }
}

public sealed class ReportPlotRow : Row
{
    public string Name { get; set; } = "";
    public int DisplayOrder { get; set; }
    public bool IsPrimary { get; set; }
    public bool IsSyritecOnly { get; set; }
    public List<ReportPlotSeriesRow> Series { get; set; } = new();
}

public sealed class ReportSettingRow : Row
{
    public Guid SettingId { get; set; }
    public Guid? SecondarySettingId { get; set; }
    public string? CustomName { get; set; }
    public int DisplayOrder { get; set; }
    public bool IncludeInSummary { get; set; }
    public bool SyritecOnly { get; set; }
}

public sealed class ReportAlarmRow : Row
{
    public Guid AlarmId { get; set; }
    public bool SyritecOnly { get; set; }
}

public sealed class ExceptionLogRow : Row
{
    public DateTime Timestamp { get; set; }
    public string Source { get; set; } = "";
    public string Message { get; set; } = "";
    public string? Details { get; set; }
}

/// <summary>An uploaded file of a controller: its lines as sent and each data row's time stamp (null = unreadable).</summary>
public sealed class StoredFile : Row
{
    public Guid ControllerId { get; set; }
    public string Path { get; set; } = "";
    public long Size { get; set; }
    public DateTime WriteTimeUtc { get; set; }
    public DateTime UploadedAt { get; set; }
    public FileImportType Type { get; set; }
    public string[] Lines { get; set; } = [];
    public DateTime?[] RowTimes { get; set; } = [];
}

/// <summary>One series value of one controller, from file FileId.</summary>
public readonly record struct Point(DateTime Time, decimal Value, Guid FileId);

/// <summary>A device event (Code, Index), matched to an alarm mapping when read.</summary>
public sealed class EventRow : Row
{
    public Guid ControllerId { get; set; }
    public Guid FileId { get; set; }
    public DateTime Timestamp { get; set; }
    public int Code { get; set; }
    public int Index { get; set; }
    public string? Description { get; set; }
}
