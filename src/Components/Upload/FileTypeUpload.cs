/*
 * Holds one import type's files together with upload counters that callers update. Progress counts
 * successes plus errors, so 2 succeeded and 1 failed out of 5 files gives 3 of 5.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Upload;

public class FileTypeUpload
{
    public required FileImportType Type { get; init; }
    public required List<BrowserFileWithPath> Files { get; init; } = new List<BrowserFileWithPath>();
    public List<FileUploadResult> UploadResults { get; init; } = new List<FileUploadResult>();

    public int UploadSuccessCount { get; set; }

    public int UploadErrorCount { get; set; }

    public int UploadProgressCount => UploadSuccessCount + UploadErrorCount;
    public int TotalFileCount => Files.Count;
}
