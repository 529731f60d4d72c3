// Stand-in for the DataViewer web API server (not part of this repository's product): the upload plan and file uploads.
using System.IO.Compression;
using System.Net;
using System.Text;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Common.Utilities;

namespace DataViewerApi;

public static class UploadEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var g = api.MapGroup("Upload");
        // Answers with the files not yet stored with the same path, size and write time, or refuses
        // through ExceptionType (an unknown controller counts as not permitted).
        g.Post("VerifyUploadPlan", c =>
        {
            var plan = c.Body<UploadPlan>();
            var (controller, refusal) = Target(c, plan.ControllerNumber);
            if (refusal is not null)
                return new UploadPlan { ControllerNumber = plan.ControllerNumber, ExceptionType = refusal };
            var stored = c.S.Files.Where(f => f.ControllerId == controller!.Id).ToLookup(f => f.Path);
            return new UploadPlan
            {
                ControllerNumber = plan.ControllerNumber,
                UploadFiles = (plan.UploadFiles ?? new()).Where(f => !stored[f.Path].Any(s => s.Size == f.BytesLength && s.WriteTimeUtc == Api.Utc(f.LastWriteTimeUtc))).ToList(),
            };
        });
        g.PostStream("UploadFileDirect", c => Upload(c, zipped: false));
        g.PostStream("UploadFileDirectZip", c => Upload(c, zipped: true));
    }

    /// <summary>The controller with this serial number, or why the caller may not upload to it.</summary>
    private static (ControllerRow? Controller, UploadPlanExceptionType? Refusal) Target(Ctx c, string? number)
    {
        var controller = c.S.Controllers.FirstOrDefault(r => string.Equals(r.SerialNumber, number?.Trim(), StringComparison.OrdinalIgnoreCase));
        if (!c.Me.Can.CanUploadData || controller is null)
            return (null, UploadPlanExceptionType.PermissionDenied);
        if (controller.Deleting)
            return (null, UploadPlanExceptionType.ControllerDeleting);
        return c.Me.SeesPractice(c.S.PracticeOfController(controller.Id)) ? (controller, null) : (null, UploadPlanExceptionType.PermissionDenied);
    }

    private static ControllerRow Check(Ctx c, string number) => Target(c, number) switch
    {
        ({ } controller, null) => controller,
        (_, UploadPlanExceptionType.ControllerDeleting) => throw new ApiException(409, $"Controller {number} is being deleted."),
        _ => throw new ApiException(403, $"You may not upload data to controller {number}."),
    };

    /// <summary>
    /// Stores one file. controllerNumber and path arrive URL-encoded by the UI before the client's
    /// own escaping, so they are decoded once more here. The zip variant's body is raw deflate.
    /// </summary>
    private static async Task<object?> Upload(Ctx c, bool zipped)
    {
        var number = WebUtility.UrlDecode(c.Q<string>("controllerNumber") ?? "");
        var path = WebUtility.UrlDecode(c.Q<string>("path") ?? "").Replace('\\', '/');
        if (string.IsNullOrWhiteSpace(path))
            throw new ApiException(400, "The file path is missing.");
        var writeTime = c.Q<DateTime>("writetime");
        lock (c.S.Gate)
            Check(c, number);

        using var buffer = new MemoryStream();
        try
        {
            await (zipped ? new DeflateStream(c.Http.Request.Body, CompressionMode.Decompress) : c.Http.Request.Body).CopyToAsync(buffer);
        }
        catch (InvalidDataException)
        {
            throw new ApiException(400, "The compressed file could not be inflated.");
        }
        var type = FileImportTypeHelper.GetFileType(path);
        var read = CsvImporter.Parse(type, new UTF8Encoding(false).GetString(buffer.GetBuffer(), 0, (int)buffer.Length));
        var byteLen = c.Q<long>("byteLen");
        var size = byteLen > 0 ? byteLen : buffer.Length;
        lock (c.S.Gate)
            CsvImporter.Commit(c.S, Check(c, number), path, size, writeTime, type, read);
        return null;
    }
}
