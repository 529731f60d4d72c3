/*
 * Shows one import type's upload status: its display name, a done/total file count, a success
 * percentage, a ProgressBar fed from the same counters and a status icon. Every value is read from
 * the FileTypeUpload parameter at render time, so the parent must supply it and re-render this
 * component for the progress to move.
 */
using SyriTec.DataViewer.Common.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SyriTec.DataViewer.Web.UI.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Upload;

[Authorize]
public class UploadTypeProgress : ComponentBase
{
    [Parameter] public FileTypeUpload? FileTypeUpload { get; set; }

    /// <summary>
    /// The name of the most recently appended upload result, or null while there are none.
    /// </summary>
    public string? CurrentFileName => FileTypeUpload.UploadResults.LastOrDefault()?.File;
    /// <summary>
    /// Counts only successes, unlike the filecount text, which adds errors: 2 successes and 1 error
    /// out of 4 files show 3/4 and 50%.
    /// </summary>
    public float Percentage => 100.0f * FileTypeUpload.UploadSuccessCount / FileTypeUpload.TotalFileCount;

    /// <summary>
    /// Any error wins over progress, so a single error gives the exclamation file icon even if
    /// other files succeeded. While both counters are zero, the class is only fa-solid.
    /// </summary>
    public string IconClass
        => FileTypeUpload.UploadErrorCount > 0
            ? "fa-file-exclamation"
            : (FileTypeUpload.UploadProgressCount > 0
                ? "fa-file-check"
                : "");

    /// <summary>
    /// Any FileImportType value without a case here is displayed as Unknown.
    /// </summary>
    public string Name => FileTypeUpload.Type switch
    {
        FileImportType.Realtime => "Realtime",
        FileImportType.Event => "Event",
        FileImportType.Trend => "Trend",
        _ => "Unknown",
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "upload-progress");
        builder.AddAttribute(2, "b-g00zg3kcyn");
        builder.OpenElement(3, "upload-type");
        builder.AddAttribute(4, "b-g00zg3kcyn");
        builder.AddContent(5, Name);
        builder.CloseElement();
        builder.AddMarkupContent(6, "\r\n    ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "progress-container");
        builder.AddAttribute(9, "b-g00zg3kcyn");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "progress");
        builder.AddAttribute(12, "b-g00zg3kcyn");
        builder.OpenElement(13, "filecount");
        builder.AddAttribute(14, "b-g00zg3kcyn");
        builder.AddContent(15, FileTypeUpload.UploadProgressCount);
        builder.AddContent(16, "/");
        builder.AddContent(17, FileTypeUpload.TotalFileCount);
        builder.CloseElement();
        builder.AddMarkupContent(18, "\r\n            ");
        builder.OpenElement(19, "percentage");
        builder.AddAttribute(20, "b-g00zg3kcyn");
        // The 0 format rounds to a whole number, so 1 success out of 3 files shows 33%.
        builder.AddContent(21, Percentage.ToString("0"));
        builder.AddContent(22, "%");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(23, "\r\n        ");
        builder.OpenComponent<ProgressBar>(24);
        builder.AddAttribute(25, nameof(ProgressBar.SuccessCount), FileTypeUpload.UploadSuccessCount);
        builder.AddAttribute(26, nameof(ProgressBar.ErrorCount), FileTypeUpload.UploadErrorCount);
        builder.AddAttribute(27, nameof(ProgressBar.TotalCount), FileTypeUpload.TotalFileCount);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(28, "\r\n    ");
        builder.OpenElement(29, "i");
        builder.AddAttribute(30, "class", "fa-solid " + IconClass);
        builder.AddAttribute(31, "b-g00zg3kcyn");
        builder.CloseElement();
        builder.CloseElement();
    }
}
