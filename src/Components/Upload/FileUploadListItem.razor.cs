/*
 * Shows one uploaded file by name, with a three-way status derived from its nullable Success flag.
 */
using SyriTec.DataViewer.Web.UI.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Upload;

[Authorize]
public partial class FileUploadListItem : ComponentBase
{
    [Parameter]
    public FileUploadResult File { get; set; } = default!;

    /// <summary>
    /// Only the last segment of the stored path is shown.
    /// </summary>
    private string FileName => System.IO.Path.GetFileName(File.File);
    private UploadResult Result
    {
        get
        {
            // A null Success means the upload has not finished; true maps to Success and false to
            // Error.
            if (File.Success == null) return UploadResult.Uploading;
            return File.Success.Value ? UploadResult.Success : UploadResult.Error;
        }
    }

    private enum UploadResult
    {
        Uploading,
        Success,
        Error
    }
}
