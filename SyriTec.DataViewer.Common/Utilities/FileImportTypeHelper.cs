using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.Utilities;

/// <summary>
/// Classifies an uploaded controller file by its path relative to the controller folder ("a/b.csv",
/// '/' or '\' separators). The rule: the path's first segment (the top folder, or the file name
/// when the file sits directly in the controller folder) names the type when it starts,
/// case-insensitively, with "realtime", "event" or "trend". Any other path is a RawDataFile.
/// Examples: "Trend/2025-03-01.csv" → Trend; "Events/log1.csv" → Event;
/// "realtime_0001.csv" → Realtime; "misc/dump.csv" → RawDataFile.
/// </summary>
public static class FileImportTypeHelper
{
    private static readonly (string Prefix, FileImportType Type)[] Rules =
    [
        ("realtime", FileImportType.Realtime),
        ("event", FileImportType.Event),
        ("trend", FileImportType.Trend),
    ];

    public static FileImportType GetFileType(string relativePath)
    {
        var first = (relativePath ?? "").Split('/', '\\', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "";
        foreach (var (prefix, type) in Rules)
        {
            if (first.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return type;
        }
        return FileImportType.RawDataFile;
    }
}
