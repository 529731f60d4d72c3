// Stand-in for the DataViewer web API server (not part of this repository's product): reads uploaded controller CSV files into series values and events.
using System.Globalization;
using System.Text.RegularExpressions;
using SyriTec.DataViewer.Common.Enums;

namespace DataViewerApi;

/// <summary>
/// The CSV layouts the server reads. Every file is UTF-8 text, comma-separated (a field may be in
/// double quotes), with one header row; the first column of every row is the time stamp in ISO 8601
/// (e.g. <c>2025-03-01T10:00:00Z</c>; a time without offset is UTC). The type comes from the path
/// (<c>FileImportTypeHelper.GetFileType</c>: the top folder or file name starting "trend",
/// "realtime" or "event"; anything else is a raw data file):
/// <list type="bullet">
/// <item>Trend and Realtime: <c>Timestamp,&lt;series name&gt;,&lt;series name&gt;,...</c>; one decimal value
/// (invariant, '.' decimal point) per series, an empty field = no value. Each new series name
/// creates a data series of that kind (Trend series are served as min/mean/max buckets, Realtime
/// series as their values).</item>
/// <item>Event: <c>Timestamp,Code,Index[,Description]</c>; Code and Index are integers. Events are
/// matched to alarm mappings by Code and Index when read; an unmapped event is an Internal-priority
/// alarm named by its description.</item>
/// <item>Raw data files: any header; rows are only kept.</item>
/// </list>
/// Every file's rows are kept as they are for the raw-data download (rows whose first field is a
/// time stamp). A Trend, Realtime or Event file with a bad header, time stamp, number or field count
/// adds nothing but an exception log row naming the file and the problem; its upload still succeeds.
/// </summary>
public static partial class CsvImporter
{
    public sealed class Result
    {
        public string[] Lines { get; init; } = [];
        public DateTime?[] RowTimes { get; init; } = [];
        public List<string> SeriesNames { get; } = new();
        public List<(int Series, DateTime Time, decimal Value)> Values { get; } = new();
        public List<EventRow> Events { get; } = new();
        public string? Error { get; set; }
    }

    [GeneratedRegex(@"^\d{4}-\d{2}-\d{2}[T ]\d{2}:\d{2}(:\d{2}(\.\d+)?)?(Z|[+-]\d{2}:?\d{2})?$")]
    private static partial Regex IsoTime();

    /// <summary>Splits the text into lines and reads them as <paramref name="type"/>; never throws for bad content.</summary>
    public static Result Parse(FileImportType type, string text)
    {
        var lines = text.TrimStart('\uFEFF').Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        if (lines.Length > 0 && lines[^1].Length == 0)
            lines = lines[..^1];
        var result = new Result { Lines = lines, RowTimes = new DateTime?[lines.Length] };
        for (int i = 1; i < lines.Length; i++)
            result.RowTimes[i] = ReadTime(Fields(lines[i]).FirstOrDefault());
        if (type != FileImportType.RawDataFile)
            result.Error = Read(type, lines, result);
        return result;
    }

    public static DateTime? ReadTime(string? text) =>
        text is not null && IsoTime().IsMatch(text.Trim())
        && DateTime.TryParse(text.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time)
            ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : null;

    /// <summary>The fields of one CSV line; "" inside quotes is a quote.</summary>
    public static List<string> Fields(string line)
    {
        var fields = new List<string>();
        var field = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char ch = line[i];
            if (quoted && ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
                field.Append(line[++i]);
            else if (ch == '"')
                quoted = !quoted;
            else if (ch == ',' && !quoted)
            {
                fields.Add(field.ToString().Trim());
                field.Clear();
            }
            else
                field.Append(ch);
        }
        fields.Add(field.ToString().Trim());
        return fields;
    }

    private static string? Read(FileImportType type, string[] lines, Result result)
    {
        if (lines.Length == 0 || string.IsNullOrWhiteSpace(lines[0]))
            return "the file has no header row.";
        var header = Fields(lines[0]);
        if (!header[0].Equals("Timestamp", StringComparison.OrdinalIgnoreCase))
            return $"the header must start with 'Timestamp', not '{header[0]}'.";
        bool events = type == FileImportType.Event;
        if (events && (header.Count < 3 || !header[1].Equals("Code", StringComparison.OrdinalIgnoreCase) || !header[2].Equals("Index", StringComparison.OrdinalIgnoreCase)))
            return "an event file's header must be 'Timestamp,Code,Index[,Description]'.";
        if (!events)
        {
            if (header.Count < 2 || header.Skip(1).Any(string.IsNullOrWhiteSpace))
                return "the header must name a series in every column after 'Timestamp'.";
            if (header.Skip(1).GroupBy(h => h, StringComparer.OrdinalIgnoreCase).FirstOrDefault(g => g.Count() > 1) is { } twice)
                return $"the header names the series '{twice.Key}' twice.";
            result.SeriesNames.AddRange(header.Skip(1));
        }

        for (int i = 1; i < lines.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(lines[i]))
                continue;
            var fields = Fields(lines[i]);
            var where = $"line {i + 1}: ";
            if (result.RowTimes[i] is not { } time)
                return where + $"'{fields[0]}' is not an ISO 8601 time stamp.";
            if (fields.Count > header.Count)
                return where + $"{fields.Count} fields, but the header has {header.Count}.";
            if (events)
            {
                if (fields.Count < 3 || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var code)
                    || !int.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                    return where + "Code and Index must be integers.";
                result.Events.Add(new EventRow { Timestamp = time, Code = code, Index = index, Description = fields.Count > 3 && fields[3].Length > 0 ? fields[3] : null });
                continue;
            }
            for (int f = 1; f < fields.Count; f++)
            {
                if (fields[f].Length == 0)
                    continue;
                if (!decimal.TryParse(fields[f], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    return where + $"'{fields[f]}' is not a number.";
                result.Values.Add((f - 1, time, value));
            }
        }
        return null;
    }

    /// <summary>
    /// Stores the read file for the controller (replacing an earlier upload of the same path with
    /// its values and events): creates the series it names, adds its values and events, or logs
    /// its error. Call under the store's lock.
    /// </summary>
    public static StoredFile Commit(Store s, ControllerRow controller, string path, long size, DateTime writeTime, FileImportType type, Result read)
    {
        if (s.Files.FirstOrDefault(f => f.ControllerId == controller.Id && f.Path == path) is { } old)
            RemoveIndexes(s, old);
        var file = s.Files.Add(new StoredFile
        {
            ControllerId = controller.Id, Path = path, Size = size, WriteTimeUtc = writeTime, UploadedAt = s.Clock(), Type = type,
            Lines = read.Lines, RowTimes = read.RowTimes,
        });
        Index(s, file, read);
        return file;
    }

    /// <summary>Adds the file's values and events (or logs its error). Call under the store's lock.</summary>
    public static void Index(Store s, StoredFile file, Result read)
    {
        if (read.Error is not null)
        {
            var serial = s.Controllers.Find(file.ControllerId)?.SerialNumber;
            s.Log("Upload", $"Could not read {file.Type} file '{file.Path}' of controller {serial}: {read.Error}", string.Join("\n", read.Lines.Take(3)));
            return;
        }
        var seriesIds = read.SeriesNames.Select(name =>
            (s.DataSeries.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))
             ?? s.DataSeries.Add(new DataSeriesRow { Name = name, DisplayName = name, ShortName = name, Kind = file.Type })).Id).ToList();
        foreach (var group in read.Values.GroupBy(v => v.Series))
        {
            var key = (file.ControllerId, seriesIds[group.Key]);
            if (!s.Points.TryGetValue(key, out var list))
                s.Points[key] = list = new List<Point>();
            list.AddRange(group.Select(v => new Point(v.Time, v.Value, file.Id)));
            list.Sort((a, b) => a.Time.CompareTo(b.Time));
        }
        foreach (var e in read.Events)
            s.Events.Add(new EventRow { ControllerId = file.ControllerId, FileId = file.Id, Timestamp = e.Timestamp, Code = e.Code, Index = e.Index, Description = e.Description });
    }

    /// <summary>Drops the file's values and events (and the file itself unless <paramref name="keepFile"/>).</summary>
    public static void RemoveIndexes(Store s, StoredFile file, bool keepFile = false)
    {
        foreach (var (key, list) in s.Points.Where(p => p.Key.Controller == file.ControllerId))
            list.RemoveAll(p => p.FileId == file.Id);
        s.Events.RemoveWhere(e => e.FileId == file.Id);
        if (!keepFile)
            s.Files.Remove(file.Id);
    }

    /// <summary>Reads a stored file again (for re-indexing).</summary>
    public static Result Reread(StoredFile file) => Parse(file.Type, string.Join("\n", file.Lines));
}
