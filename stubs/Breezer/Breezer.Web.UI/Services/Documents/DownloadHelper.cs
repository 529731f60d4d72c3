// Stand-in for Breezer.Web.UI (not served here): saves a document in the browser (a streamed download through JS interop).
using Breezer.Web.Shared.Models.Documents;
using Breezer.Web.UI.Interop;
using Microsoft.JSInterop;

namespace Breezer.Web.UI.Services.Documents;

public class DownloadHelper
{
    private readonly IJSRuntime _js;

    public DownloadHelper(IJSRuntime js) => _js = js;

    public async Task TriggerDownload(DocumentDataModel document)
    {
        ArgumentNullException.ThrowIfNull(document?.ContentStream, nameof(document));
        using var stream = new DotNetStreamReference(document.ContentStream, leaveOpen: false);
        var module = await BreezerJs.Module(_js);
        await module.InvokeVoidAsync("downloadFile", document.FileName ?? "download", document.MimeType ?? "application/octet-stream", stream);
    }
}
