using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Common.ClinicalReportDataResultModels;

/// <summary>Asks for a report of a patient's or a controller's data (one of the ids set) over [StartAt, EndAt] (UTC).</summary>
public class ClinicalReportCreateModel
{
    public Guid? PatientId { get; set; }

    public Guid? ControllerId { get; set; }

    public DateTime StartAt { get; set; }

    public DateTime EndAt { get; set; }
}

/// <summary>Asks for the PDF of a report: the chosen plots, in the given layout and time zone (tzdb id).</summary>
public class ClinicalReportExportCreateModel
{
    public Guid? PatientId { get; set; }

    public Guid? ControllerId { get; set; }

    public ReportType ReportType { get; set; }

    public List<Guid> PlotIds { get; set; } = new();

    public string TimeZoneId { get; set; }

    public DateTime StartAt { get; set; }

    public DateTime EndAt { get; set; }
}

public class ClinicalReportDataResult
{
    public DateTime StartAt { get; set; }

    public DateTime EndAt { get; set; }

    public ClinicalReportPatientData PatientData { get; set; } = new();

    public List<ClinicalReportParameterData> Parameters { get; set; } = new();

    public List<ClinicalReportPlotData> Plots { get; set; } = new();

    public List<ClinicalReportAlarmModel> Alarms { get; set; } = new();

    public List<ClinicalReportSettingsData> Settings { get; set; } = new();
}

public class ClinicalReportPatientData
{
    public string? Identifier { get; set; }

    public Guid ControllerId { get; set; }

    public string? ControllerSerialNumber { get; set; }

    public ImplantDateInfoModel? ImplantDateInfo { get; set; }
}

/// <summary>A report parameter's figures over the window; Units may hold markup (e.g. &lt;sup&gt;).</summary>
public class ClinicalReportParameterData
{
    public Guid SeriesId { get; set; }

    public string Name { get; set; }

    public string ShortName { get; set; }

    public string Units { get; set; }

    public decimal? Min { get; set; }

    public decimal? Mean { get; set; }

    public decimal? Max { get; set; }

    public int Precision { get; set; }

    /// <summary>Icon name, e.g. "heart".</summary>
    public string DisplayClass { get; set; }

    /// <summary>CSS colour.</summary>
    public string DisplayColour { get; set; }
}

public class ClinicalReportPlotData
{
    public DataPlotModel Plot { get; set; }

    /// <summary>Primary plots are always part of an export.</summary>
    public bool IsPrimary { get; set; }
}

/// <summary>An alarm and its occurrence times (UTC) in the window.</summary>
public class ClinicalReportAlarmModel
{
    public AlarmModel Alarm { get; set; }

    public List<DateTime> Occurances { get; set; } = new();
}

/// <summary>An alarm's name and priority. Equal when both are equal.</summary>
public class AlarmModel : IEquatable<AlarmModel>
{
    public string Name { get; set; }

    public AlarmPriority Priority { get; set; }

    public bool Equals(AlarmModel? other) => other is not null && Name == other.Name && Priority == other.Priority;

    public override bool Equals(object? obj) => Equals(obj as AlarmModel);

    public override int GetHashCode() => HashCode.Combine(Name, Priority);

    public static bool operator ==(AlarmModel? left, AlarmModel? right) => left is null ? right is null : left.Equals(right);

    public static bool operator !=(AlarmModel? left, AlarmModel? right) => !(left == right);
}

/// <summary>One occurrence of an alarm (built by the UI from ClinicalReportAlarmModel).</summary>
public class ClinicalReportAlarmEventModel
{
    public AlarmModel Alarm { get; set; }

    public DateTime TimeStamp { get; set; }
}

/// <summary>A report setting's value at the end of the window and the one before its last change ("N/A" units = none).</summary>
public class ClinicalReportSettingsData
{
    public string DisplayName { get; set; }

    public string? Value { get; set; }

    public string? PreviousValue { get; set; }

    public string Units { get; set; }

    public DateTime? LastChange { get; set; }

    public bool IncludeInSummary { get; set; }
}
