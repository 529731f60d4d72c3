/*
 * Wraps a JavaScript module that reads a directory picked through an input element and returns its
 * files' metadata. The module can also add or remove a browser close warning. Each call loads the
 * module through the base class before using it, so callers need no setup step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.Web.UI.Interop.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace SyriTec.DataViewer.Web.UI.Services;

public class FolderSelectService : BaseJsInteropService
{
    protected override string JsFilename => "/js/folderSelect.js";

    public async Task<List<FileItem>> SelectDirectory(ElementReference inputElement)
    {
        await base.LoadModule();
        return (await module.InvokeAsync<FileItem[]>("SelectDirectory", inputElement)).ToList();
    }

    public async Task AddCloseWarningEventListener()
    {
        await base.LoadModule();
        await module.InvokeVoidAsync("addCloseWarningEventListener");
    }

    public async Task RemoveCloseWarningEventListener()
    {
        await base.LoadModule();
        await module.InvokeVoidAsync("removeCloseWarningEventListener");
    }
}

/// <summary>
/// Carries the file metadata deserialized from the JavaScript side. The upload service reads
/// LastModified as Unix milliseconds and expects WebkitRelativePath to start with a controller_
/// folder.
/// </summary>
public class FileItem
{
    public string Name { get; set; }
    public string Type { get; set; }
    public long LastModified { get; set; }
    public long Size { get; set; }
    public string WebkitRelativePath { get; set; }
}
