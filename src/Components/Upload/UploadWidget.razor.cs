/*
 * Uploads a folder of browser files chosen through a folder input whose click is triggered from
 * code, grouping them by import type and sending each group in turn with bounded parallelism.
 * OnSelect resets all per-run state, filters the files through the upload service, groups them,
 * and awaits UploadFiles for each group. UploadFiles records a FileUploadResult per file, both in
 * the newest-first overall list and in the group's own list. The counts shown are summed from the
 * groups, and the final state is Complete only when every recorded result succeeded.
 */
using SyriTec.DataViewer.Common;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Components.Folder;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.Interop.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
namespace SyriTec.DataViewer.Web.UI.Components.Upload;

[Authorize]
public partial class UploadWidget
{
    [Inject] private IJSRuntime _runtime { get; set; } = default!;
    [Inject] private FolderSelectService _folderSelectService { get; set; } = default!;
    [Inject] private ControllerDataUploadService _uploadService { get; set; } = default!;

    private List<FileTypeUpload> FileUploads { get; set; } = new();
    private FolderSelect FolderSelect { get; set; } = default!;
    private LinkedList<FileUploadResult> UploadResults { get; init; } = new();
    
    private enum UploadState { Waiting, Uploading, Error, Complete }
    private UploadState State { get; set; } = UploadState.Waiting;
    /// <summary>
    /// These totals are recomputed from the per-type groups on each read, so they stay at zero
    /// until OnSelect builds FileUploads.
    /// </summary>
    private int FileCount => FileUploads.Sum(f => f.TotalFileCount);
    private int SuccessCount => FileUploads.Sum(f => f.UploadSuccessCount);
    private int ErrorCount => FileUploads.Sum(f => f.UploadErrorCount);
    
    /// <summary>
    /// Set when building the upload plan fails; GetUploadPlanExceptionMessage reads it to choose
    /// the error text.
    /// </summary>
    private UploadPlanException? UploadPlanException = null;
    private string IconClass => State switch
    {
        UploadState.Waiting => "fa-cloud-arrow-up",
        UploadState.Uploading => "fa-cloud",
        UploadState.Complete => "fa-cloud-check",
        UploadState.Error => "fa-cloud-exclamation",
        _ => throw new ArgumentOutOfRangeException(nameof(State))
    };
    private string ButtonText => State switch
    {
        UploadState.Waiting => "Upload",
        UploadState.Uploading => "Uploading",
        UploadState.Complete => "Complete",
        UploadState.Error => "Error",
        _ => throw new ArgumentOutOfRangeException(nameof(State))
    };
    
    private async Task TriggerFileUpload()
    {
        // The runtime is initialized before the interop click is invoked on the folder input's
        // element.
        _runtime.Init();
        await FolderSelect.Input.Element?.InvokeInterop("click")!;
    }
    
    private async Task OnSelect(List<BrowserFileWithPath> files)
    {
        // Clears earlier results, groups and any previous plan error, then renders, so a new
        // selection starts from an empty Uploading view.
        State = UploadState.Uploading;
        UploadResults.Clear();
        FileUploads.Clear();
        UploadPlanException = null;
        StateHasChanged();
        
        try {
            
            var filesToUpload = await _uploadService.FilterFiles(files);
        
            // If filtering leaves nothing to send, the run ends as Complete without adding the
            // close-warning listener.
            if (!filesToUpload.Any())
            {
                State = UploadState.Complete;
                StateHasChanged();
                return;
            }
            
            await _folderSelectService.AddCloseWarningEventListener();

            Dictionary<FileImportType, List<BrowserFileWithPath>> dict = new();

            foreach (var file in filesToUpload)
            {
                // Both separators are accepted, and the first segment (the selected folder itself)
                // is dropped, so "Root/sub/a.csv" is classified as "sub/a.csv".
                var parts = file.Info.WebkitRelativePath.Split('/', '\\');
                var type = FileImportTypeHelper.GetFileType(String.Join('/', parts.Skip(1)));

                // Each import type gets one list, created the first time that type is seen.
                if (!dict.TryGetValue(type, out var currentType))
                {
                    currentType = new();
                    dict[type] = currentType;
                }
                
                currentType.Add(file);
            }

            foreach (var type in dict.Keys)
            {
                FileUploads.Add(new FileTypeUpload{Type = type, Files = dict[type]});
            }
            
            foreach (var typeUpload in FileUploads)
            {
                await UploadFiles(typeUpload);
            }

            // A run with any failed file ends as Error, and the close-warning listener is removed
            // in both cases.
            State = UploadResults.All(r => r.Success == true) ? UploadState.Complete : UploadState.Error;
            await _folderSelectService.RemoveCloseWarningEventListener();
            StateHasChanged();
        }
        catch (UploadPlanException e)
        {
            UploadPlanException = e;
            State = UploadState.Error;
            StateHasChanged();
        }
    }

    private async Task UploadFiles(FileTypeUpload typeUpload)
    {
        // Raw data files are sent three at a time and other types five at a time; this limit is
        // passed to ForEachAsync.
        var threadCount =
            typeUpload.Type == FileImportType.RawDataFile ? 3 : 5;
        
        await typeUpload.Files.ForEachAsync(threadCount,
            async (file) =>
            {
                FileUploadResult fileResult = new()
                {
                    File = file.BrowserFile.Name
                };
                // Adding to the front keeps the newest file first in the overall list; the render
                // shows the file as uploading before the upload call.
                UploadResults.AddFirst(fileResult);
                typeUpload.UploadResults.Add(fileResult);
                StateHasChanged();
                var startTime = DateTime.Now;
                // Any exception marks only this file as failed, logging it and keeping its
                // message, so the remaining files still upload.
                try
                {
                    await _uploadService.UploadFunction(file);
                    fileResult.Success = true;
                    typeUpload.UploadSuccessCount++;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    fileResult.Success = false;
                    fileResult.ErrorMessage = e.Message;
                    typeUpload.UploadErrorCount++;
                }
                // Wall-clock seconds from just before the upload call, recorded for success and
                // failure alike.
                fileResult.DurationSeconds = (decimal)((DateTime.Now - startTime).TotalSeconds);
            });
        StateHasChanged();
    }
    
    private string GetUploadPlanExceptionMessage()
    {
        // The two known plan failure types get specific messages; any other type, and the case
        // with no stored exception, gets the generic text.
        if (UploadPlanException?.Type == UploadPlanExceptionType.PermissionDenied)
            return "Attempted to upload to a Controller that you aren't permitted to access";
        if (UploadPlanException?.Type == UploadPlanExceptionType.ControllerDeleting)
            return "Attempted to upload to a Controller that is being deleted";

        return "An unknown error occurred when creating the upload plan";
    }
}
