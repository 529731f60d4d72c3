// Stand-in for the DataViewer web API server (not part of this repository's product): the in-memory store and the rules several areas share.
using System.Collections;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace DataViewerApi;

/// <summary>Rows of one kind by id.</summary>
public sealed class Table<T> : IEnumerable<T> where T : Row
{
    private readonly Dictionary<Guid, T> _rows = new();

    public int Count => _rows.Count;

    public T Add(T row)
    {
        _rows.Add(row.Id, row);
        return row;
    }

    public T? Find(Guid? id) => id is { } key && _rows.TryGetValue(key, out var row) ? row : null;

    /// <summary>The row, or a 404 refusal naming <paramref name="what"/>.</summary>
    public T Get(Guid id, string what) => Find(id) ?? throw new ApiException(404, $"No {what} with id {id}.");

    public bool Remove(Guid id) => _rows.Remove(id);

    public int RemoveWhere(Func<T, bool> match)
    {
        var ids = _rows.Values.Where(match).Select(r => r.Id).ToList();
        ids.ForEach(id => _rows.Remove(id));
        return ids.Count;
    }

    public IEnumerator<T> GetEnumerator() => _rows.Values.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// Everything the server knows. Callers hold <see cref="Gate"/> while reading or writing (the
/// endpoint layer does this for every request), so the store itself needs no other locking.
/// </summary>
public sealed class Store
{
    public object Gate { get; } = new();

    /// <summary>The current time (UTC); tests may replace it.</summary>
    public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;

    public Table<UserRow> Users { get; } = new();
    public List<OutboxMail> Outbox { get; } = new();
    public Dictionary<string, (Guid UserId, DateTime Expires)> Tickets { get; } = new();
    public Table<PracticeRow> Practices { get; } = new();
    public Table<PatientRow> Patients { get; } = new();
    public Table<ControllerRow> Controllers { get; } = new();
    public Table<AllocationRow> Allocations { get; } = new();
    public Table<PumpRow> Pumps { get; } = new();
    public Table<DataPageRow> DataPages { get; } = new();
    public Table<DataPlotRow> DataPlots { get; } = new();
    public Table<DataPlotSeriesRow> DataPlotSeries { get; } = new();
    public Table<DataSeriesRow> DataSeries { get; } = new();
    public Table<StandardUnitRow> StandardUnits { get; } = new();
    public Table<AlarmMappingRow> AlarmMappings { get; } = new();
    public Table<SettingMappingRow> SettingMappings { get; } = new();
    public Table<ReportParameterRow> ReportParameters { get; } = new();
    public Table<ReportSettingRow> ReportSettings { get; } = new();
    public Table<ReportAlarmRow> ReportAlarms { get; } = new();
    public Table<ReportPlotRow> ReportPlots { get; } = new();
    public Table<ExceptionLogRow> ExceptionLogs { get; } = new();
    public Table<StoredFile> Files { get; } = new();
    public Table<EventRow> Events { get; } = new();

    /// <summary>Series values per (controller, series), kept in time order.</summary>
    public Dictionary<(Guid Controller, Guid Series), List<Point>> Points { get; } = new();

    public UserRow? FindUser(string? email) =>
        string.IsNullOrWhiteSpace(email) ? null : Users.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

    public void Log(string source, string message, string? details = null) =>
        ExceptionLogs.Add(new ExceptionLogRow { Timestamp = Clock(), Source = source, Message = message, Details = details });

    public void Mail(string to, string subject, string body) => Outbox.Add(new OutboxMail(Clock(), to, subject, body));

    // ---- allocations ----

    public AllocationRow? CurrentAllocation(Guid controllerId) =>
        Allocations.FirstOrDefault(a => a.ControllerId == controllerId && a.DateRemoved is null);

    public Guid? PracticeOfController(Guid controllerId) => CurrentAllocation(controllerId)?.PracticeId;

    public PatientRow? PatientOfController(Guid controllerId) => Patients.FirstOrDefault(p => p.ControllerId == controllerId);

    /// <summary>
    /// Gives the controller to the practice: closes the current allocation and opens a new one
    /// (nothing changes when it is already there). A patient of another practice loses it.
    /// </summary>
    public void Allocate(Guid controllerId, Guid practiceId)
    {
        var current = CurrentAllocation(controllerId);
        if (current?.PracticeId == practiceId)
            return;
        var now = Clock();
        if (current is not null)
            current.DateRemoved = now;
        Allocations.Add(new AllocationRow { ControllerId = controllerId, PracticeId = practiceId, DateAssigned = now });
        foreach (var patient in Patients.Where(p => p.ControllerId == controllerId && p.PracticeId != practiceId))
            patient.ControllerId = null;
    }

    /// <summary>Removes a controller with its allocations, files, points and events; its patient keeps no controller.</summary>
    public void RemoveController(Guid controllerId)
    {
        Controllers.Remove(controllerId);
        Allocations.RemoveWhere(a => a.ControllerId == controllerId);
        Files.RemoveWhere(f => f.ControllerId == controllerId);
        Events.RemoveWhere(e => e.ControllerId == controllerId);
        foreach (var key in Points.Keys.Where(k => k.Controller == controllerId).ToList())
            Points.Remove(key);
        foreach (var patient in Patients.Where(p => p.ControllerId == controllerId))
            patient.ControllerId = null;
    }

    public IReadOnlyList<Point> PointsOf(Guid controllerId, Guid seriesId) =>
        Points.TryGetValue((controllerId, seriesId), out var list) ? list : [];

    // ---- shared projections ----

    public PracticeSummaryModel? PracticeSummary(Guid? id) => Practices.Find(id) is { } p
        ? new PracticeSummaryModel { Id = p.Id, Name = p.Name, TimeZoneId = p.TimeZoneId }
        : id is { } gone ? new PracticeSummaryModel { Id = gone, Name = "(deleted practice)" } : null;

    public ControllerModel ControllerModel(ControllerRow c) => new()
    {
        Id = c.Id,
        SerialNumber = c.SerialNumber,
        Notes = c.Notes,
        AssignedPractice = PracticeSummary(PracticeOfController(c.Id)),
        AssignedPatientIdentifier = PatientOfController(c.Id)?.Identifier,
        HasAssignedPracticeHistory = Allocations.Any(a => a.ControllerId == c.Id),
    };

    public ControllerModel? ControllerModel(Guid? id) => Controllers.Find(id) is { } c ? ControllerModel(c) : null;

    public PatientSummaryModel PatientSummary(PatientRow p) =>
        new() { Id = p.Id, Identifier = p.Identifier, Controller = ControllerModel(p.ControllerId) };

    public DataSeriesSummaryModel? SeriesSummary(Guid? id) =>
        DataSeries.Find(id) is { } s ? new DataSeriesSummaryModel { Id = s.Id, Name = SeriesLabel(s) } : null;

    public static string SeriesLabel(DataSeriesRow s) => string.IsNullOrWhiteSpace(s.DisplayName) ? s.Name : s.DisplayName;

    /// <summary>
    /// The alarm an event stands for: the mapping with its Code and Index, or, unmapped, an
    /// Internal-priority alarm named by the event's description (else its code and index).
    /// </summary>
    public AlarmModel AlarmOf(EventRow e, Dictionary<(int, int), AlarmMappingRow>? mappings = null)
    {
        var mapping = mappings is null
            ? AlarmMappings.FirstOrDefault(m => m.Code == e.Code && m.Index == e.Index)
            : mappings.GetValueOrDefault((e.Code, e.Index));
        return mapping is not null
            ? new AlarmModel { Name = mapping.GenericName, Priority = mapping.Priority }
            : new AlarmModel { Name = string.IsNullOrWhiteSpace(e.Description) ? $"Code {e.Code} Index {e.Index}" : e.Description, Priority = AlarmPriority.Internal };
    }

    public Dictionary<(int, int), AlarmMappingRow> MappingsByCode() =>
        AlarmMappings.GroupBy(m => (m.Code, m.Index)).ToDictionary(g => g.Key, g => g.First());
}
