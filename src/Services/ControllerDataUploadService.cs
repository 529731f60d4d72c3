/*
 * Turns a browser folder selection into controller uploads. Each file's relative path is split
 * into a controller number and a path inside that controller's folder. FilterFiles groups files by
 * controller and sends a plan of their .csv files to the upload web service. It keeps only the
 * files the server returns. UploadFunction then sends one file at a time, compressing large files
 * with Deflate first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Models;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Models.Documents;

namespace SyriTec.DataViewer.Web.UI.Services;

public class ControllerDataUploadService
{
    [Inject] public IUploadWebService _uploadWebService { protected get; init; }

    public async Task<List<BrowserFileWithPath>> FilterFiles(List<BrowserFileWithPath> files)
    {
        // Mapping throws for any file not under a controller_ folder, so one stray file fails the
        // whole filter.
        var filesByControllerNumber = files
            .Select(n => (FileItem: n, ControllerAndPlanFile: MapToControllerAndUploadPlanFile(n.Info)))
            .GroupBy(n => n.ControllerAndPlanFile.ControllerNumber);

        List<BrowserFileWithPath> returnFiles = new();

        foreach (var controllerFiles in filesByControllerNumber)
        {
            var controllerNumber = controllerFiles.Key;
            // Keyed by the path inside the controller folder, so two files mapping to the same
            // path throw here.
            var fileItemByPath = controllerFiles.ToDictionary(n => n.ControllerAndPlanFile.PlanFile.Path, n => n.FileItem);
            var uploadPlan = new UploadPlan
            {
                ControllerNumber = controllerNumber,
                UploadFiles = controllerFiles.Select(n => n.ControllerAndPlanFile.PlanFile).Where(n => n.Path.EndsWith(".csv")).ToList()
            };
            // The server's answer decides which files are uploaded. A reported exception type
            // aborts the whole filter as an UploadPlanException.
            uploadPlan = await _uploadWebService.VerifyUploadPlan(uploadPlan);
            if (uploadPlan.ExceptionType != null)
                throw new UploadPlanException { Type = uploadPlan.ExceptionType.Value };

            foreach (var uploadPlanFile in uploadPlan.UploadFiles)
            {
                // Every returned path must match one sent for this controller, otherwise the
                // filter fails rather than skipping it.
                if (!fileItemByPath.TryGetValue(uploadPlanFile.Path, out var file))
                    throw new InvalidOperationException("Could not find path " + uploadPlanFile.Path);
                returnFiles.Add(file);
            }
        }

        // Sorting by full relative path puts results from all controllers into one folder-ordered
        // list.
        return returnFiles.OrderBy(n => n.Info.WebkitRelativePath).ToList();
    }

    public async Task UploadFunction(BrowserFileWithPath file)
    {
        // The same mapping as FilterFiles, so the controller number and path match what the plan
        // was verified with.
        var (controllerNumber, planFile) = MapToControllerAndUploadPlanFile(file.Info);

        var controllerFragment = HttpUtility.UrlEncode(controllerNumber);
        var pathFragment = HttpUtility.UrlEncode(planFile.Path);

        // Reading is capped at UploadConstants.MaxUploadBytes.
        using var fileStream =
            file.BrowserFile.OpenReadStream(UploadConstants.MaxUploadBytes);

        Stream contentStream = fileStream;
        // The threshold uses the size the browser reported. For example, a 6,000,000-byte file is
        // zipped, while one of exactly 5,000,000 bytes is sent as is.
        bool useZipStream = file.Info.Size > 5_000_000;
        if (useZipStream)
        {
            var prezipTimestamp = DateTime.Now;
            var memStream = new MemoryStream();
            // leaveOpen is true so disposing the Deflate stream writes its final block without
            // closing memStream.
            using (var zipStream = new DeflateStream(memStream, CompressionLevel.Optimal, true))
            {
                await fileStream.CopyToAsync(zipStream);
                await zipStream.FlushAsync();
            }
            Console.WriteLine($"Zipped {file.Info.Size / 1024}kb into {memStream.Length / 1024}kb in {(DateTime.Now - prezipTimestamp).TotalSeconds:N2} seconds");
            // Rewinds so the upload reads the compressed bytes from the start.
            memStream.Position = 0;
            contentStream = memStream;
        }

        var documentData = new DocumentDataModel
        {
            ContentStream = contentStream, FileName = file.BrowserFile.Name, MimeType = file.BrowserFile.ContentType
        };

        // Both endpoints receive the original file's timestamp and byte length, not the compressed
        // length.
        await (useZipStream
            ? _uploadWebService.UploadFileDirectZip(documentData, controllerFragment, pathFragment,
                planFile.LastWriteTimeUtc, planFile.BytesLength)
            : _uploadWebService.UploadFileDirect(documentData, controllerFragment, pathFragment,
                planFile.LastWriteTimeUtc, planFile.BytesLength));
    }

    private record ControllerAndPlan(string ControllerNumber, UploadPlanFile PlanFile)
    {
        
    }

    private ControllerAndPlan MapToControllerAndUploadPlanFile(FileItem item)
    {
        // Accepts both separator styles. For example, "controller_A12/logs/x.csv" splits into
        // three parts.
        var includingControllerFolders = item.WebkitRelativePath.Split('/', '\\');
        // Needs a folder part plus at least one more, and the first part must start with
        // controller_ in any case.
        if (includingControllerFolders.Length <= 1 || !includingControllerFolders.First().StartsWith("controller_", StringComparison.InvariantCultureIgnoreCase))
            throw new InvalidOperationException("Expected full path to start with [controller_] and have at least 2 parts");
        // Drops the prefix in any case, so "controller_A12" becomes "A12". The remaining parts
        // rejoin as "logs/x.csv".
        var controllerNumber = includingControllerFolders.First().Replace("Controller_", "", StringComparison.InvariantCultureIgnoreCase);
        var excludingControllerFolders = string.Join("/", includingControllerFolders.Skip(1));

        return new ControllerAndPlan(controllerNumber, new UploadPlanFile
        {
            Path = excludingControllerFolders, 
            BytesLength = item.Size, 
            LastWriteTimeUtc = DateTimeOffset.FromUnixTimeMilliseconds(item.LastModified).UtcDateTime,
            
        });
    }
}
