/*
 * Checks the rules behind controller file uploads and controller pages. It covers how a path's
 * first segment picks an import type, and how the upload service filters a folder selection
 * against files already stored. It also covers the refusals shown in the upload widget, the size
 * at which uploads switch to the deflated route, and what a practice user may see or create. Each
 * test starts its own TestApp and seeds rows through Seed. It then drives
 * ControllerDataUploadService or a rendered bUnit page and checks both the markup and the app's
 * store. The File helper builds browser files with fixed bytes and the shared Written time, so
 * stored-file matches depend only on path and size.
 */
using System.Text;
using Breezer.Web.Shared.Models.Documents;
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.UploaderModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Services;

namespace SyriTec.DataViewer.Tests;

/// <summary>The rules under the device jobs: file types, the upload plan, refusals, deflating, scoping and conflicts.</summary>
public class DeviceRuleTests
{
    /// <summary>
    /// Upper bound for every WaitForAssertion poll, because pages fetch their data asynchronously
    /// after the first render.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Used for seeded stored files and for every fake browser file alike. In the skip test only
    /// byte size separates an already-stored file from a changed one.
    /// </summary>
    private static readonly DateTime Written = new(2025, 3, 4, 8, 30, 0, DateTimeKind.Utc);

    /// <summary>
    /// The cases expect the first segment to match regardless of case ("TRENDS"), in plural or
    /// singular form, and with a backslash working like a slash. A leading slash is skipped. A bare
    /// name beginning "realtime" counts as Realtime, while a known word in a later segment
    /// ("misc/trend.csv") and the empty path fall back to RawDataFile.
    /// </summary>
    [Theory]
    [InlineData("Trend/2025-03-01.csv", FileImportType.Trend)]
    [InlineData("TRENDS\\day.csv", FileImportType.Trend)]
    [InlineData("Events/log1.csv", FileImportType.Event)]
    [InlineData("realtime_0001.csv", FileImportType.Realtime)]
    [InlineData("misc/trend.csv", FileImportType.RawDataFile)]
    [InlineData("/event/x.csv", FileImportType.Event)]
    [InlineData("", FileImportType.RawDataFile)]
    public void FileTypeComesFromTheFirstPathSegment(string path, FileImportType expected) =>
        Assert.Equal(expected, FileImportTypeHelper.GetFileType(path));

    [Fact]
    public async Task UploadPlanGroupsByControllerAndSkipsStoredFiles()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var first = s.Controllers.Add(new ControllerRow { SerialNumber = "11" });
            s.Controllers.Add(new ControllerRow { SerialNumber = "12" });
            // Seeded at 4 bytes, which is the size of "abcd", so the selected same.csv is expected
            // to be recognised as stored and dropped. grown.csv is selected with 6 bytes against a
            // stored 4, so it is kept.
            s.Files.Add(new StoredFile { ControllerId = first.Id, Path = "Trend/same.csv", Size = 4, WriteTimeUtc = Written });
            return s.Files.Add(new StoredFile { ControllerId = first.Id, Path = "Trend/grown.csv", Size = 4, WriteTimeUtc = Written });
        });
        var service = app.Ui.Services.GetRequiredService<ControllerDataUploadService>();

        // The selection mixes a text file, a lower-case "controller_12" folder and files given out
        // of path order.
        var kept = await service.FilterFiles(
        [
            File("Controller_11/Trend/same.csv", "abcd"), File("Controller_11/Trend/grown.csv", "abcdef"),
            File("Controller_11/readme.txt", "x"), File("controller_12/Events/e.csv", "x"), File("Controller_11/Events/a.csv", "x"),
        ]);

        // Expected: readme.txt is dropped, the lower-case controller folder is still accepted, and
        // the survivors come back in path order rather than selection order.
        Assert.Equal(["Controller_11/Events/a.csv", "Controller_11/Trend/grown.csv", "controller_12/Events/e.csv"],
            kept.Select(f => f.Info.WebkitRelativePath));
    }

    [Fact]
    public async Task UploadPlanFailsWholeSelectionWithAFileOutsideAControllerFolder()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.Controllers.Add(new ControllerRow { SerialNumber = "11" }));
        var service = app.Ui.Services.GetRequiredService<ControllerDataUploadService>();

        // One file outside any Controller_ folder is expected to make FilterFiles throw for the
        // whole selection, even though the other file is valid.
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            service.FilterFiles([File("Controller_11/Trend/a.csv", "x"), File("Logs/b.csv", "x")]));
    }

    /// <summary>
    /// A controller being deleted gets its own message. A controller allocated to another practice
    /// and a serial that does not exist get the same permission message, so the two cannot be told
    /// apart from the widget.
    /// </summary>
    [Theory]
    [InlineData("deleting", "Attempted to upload to a Controller that is being deleted")]
    [InlineData("other practice", "Attempted to upload to a Controller that you aren't permitted to access")]
    [InlineData("unknown", "Attempted to upload to a Controller that you aren't permitted to access")]
    public async Task UploadWidgetShowsWhyThePlanIsRefused(string target, string message)
    {
        const string practiceUser = "nurse@lake.example";
        // Only the other-practice case signs in as a practice user. The deleting and unknown
        // refusals are expected even for the admin.
        await using var app = await TestApp.Start(target == "other practice" ? practiceUser : TestApp.AdminEmail);
        app.Seed(s =>
        {
            var own = s.Practices.Add(new PracticeRow { Name = "Lake Clinic", TimeZoneId = "UTC" });
            s.Users.Add(new UserRow { Email = practiceUser, PracticeId = own.Id, Active = true });
            // Serial 1002 is allocated to Harbour Clinic, not to the user's own Lake Clinic.
            var controller = s.Controllers.Add(new ControllerRow { SerialNumber = "1002", Deleting = target == "deleting" });
            s.Allocate(controller.Id, s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "UTC" }).Id);
            return 0;
        });

        var widget = Upload.Pick(app, target == "unknown" ? "Controller_9999" : "Controller_1002", ("Trend/t.csv", "Timestamp,Flow\n2025-03-01T10:00:00Z,1\n"));

        // The widget first shows only "Error". The reason appears after popup-trigger is clicked.
        widget.WaitForAssertion(() => Assert.Contains("Error", widget.Find("upload-widget").TextContent), Wait);
        widget.Find("popup-trigger").Click();
        Assert.Contains(message, widget.Markup);
        // A refused plan must leave the store untouched.
        Assert.Empty(app.Store.Files);
    }

    /// <summary>
    /// Exactly 5,000,000 bytes still goes direct, and one byte more goes zipped, so the threshold
    /// is strictly greater-than.
    /// </summary>
    [Theory]
    [InlineData(5_000_000, "direct")]
    [InlineData(5_000_001, "zip")]
    public async Task FilesAboveFiveMillionBytesAreSentDeflated(int size, string route)
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.Controllers.Add(new ControllerRow { SerialNumber = "77" }));
        // Builds ASCII CSV text of exactly size bytes, so the character count equals the UTF-8
        // byte count.
        var text = new StringBuilder("Timestamp,Value\n");
        // Each row is at most about 25 characters. Stopping 60 short of size leaves room for the
        // final row.
        for (int i = 0; text.Length < size - 60; i++)
            text.Append(new DateTime(2025, 1, 1).AddSeconds(i).ToString("yyyy-MM-ddTHH:mm:ssZ")).Append(',').Append(i % 1000).Append('\n');
        // This final row's 21 characters are followed by enough '9' digits and a newline to reach
        // size exactly. With L characters written so far, the padding is size - (L + 21) - 1,
        // which stays positive because L is below size - 34.
        text.Append("2026-01-01T00:00:00Z,");
        text.Append('9', size - text.Length - 1).Append('\n');
        // Wraps the app's real upload client, so the route taken is recorded while the data still
        // reaches the store.
        var recorder = new RecordingUploads(app.Ui.Services.GetRequiredService<IUploadWebService>());
        var service = new ControllerDataUploadService { _uploadWebService = recorder };

        await service.UploadFunction(File("Controller_77/dump/big.csv", text.ToString()));

        Assert.Equal([route], recorder.Calls);
        var stored = app.Store.Files.Single();
        // The stored path loses the Controller_77 folder, and the stored size is the original byte
        // count even on the zipped route.
        Assert.Equal(("dump/big.csv", (long)size), (stored.Path, stored.Size));
        // The trailing newline is trimmed before splitting so there is no empty last element.
        // Equal lines show the zipped route is expected to store the content unchanged.
        Assert.Equal(text.ToString().TrimEnd('\n').Split('\n'), stored.Lines);
    }

    /// <summary>
    /// A practice admin sees only controllers allocated to their own practice. Controllers of
    /// another practice and unallocated ones are hidden, and so are the create, delete and allocate
    /// actions.
    /// </summary>
    [Fact]
    public async Task PracticeUserSeesOnlyTheirControllersAndNoControllerChanges()
    {
        const string practiceAdmin = "lead@lake.example";
        await using var app = await TestApp.Start(practiceAdmin);
        app.Seed(s =>
        {
            var own = s.Practices.Add(new PracticeRow { Name = "Lake Clinic", TimeZoneId = "UTC" });
            s.Users.Add(new UserRow { Email = practiceAdmin, PracticeId = own.Id, IsAdmin = true, Active = true });
            s.Allocate(s.Controllers.Add(new ControllerRow { SerialNumber = "OURS-1" }).Id, own.Id);
            s.Allocate(s.Controllers.Add(new ControllerRow { SerialNumber = "THEIRS-1" }).Id, s.Practices.Add(new PracticeRow { Name = "Other" }).Id);
            return s.Controllers.Add(new ControllerRow { SerialNumber = "SPARE-1" });
        });

        var page = app.Ui.Render<AutoControllerListPage>();

        page.WaitForAssertion(() => Assert.Contains("OURS-1", page.Markup), Wait);
        // Waiting for the row's Display action ensures the buttons have rendered. Otherwise the
        // DoesNotContain checks below could pass on a half-loaded page.
        page.WaitForAssertion(() => Assert.Contains("Display", page.Find("list-items").TextContent), Wait);
        Assert.DoesNotContain("THEIRS-1", page.Markup);
        Assert.DoesNotContain("SPARE-1", page.Markup);
        var buttons = page.FindAll("button").Select(b => b.TextContent.Trim()).ToList();
        Assert.DoesNotContain("Create New", buttons);
        Assert.DoesNotContain("Delete", buttons);
        Assert.DoesNotContain("Allocate", buttons);
    }

    [Fact]
    public async Task ControllerWithATakenSerialIsRefusedWithItsMessage()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.Controllers.Add(new ControllerRow { SerialNumber = "1001" }));
        var page = app.Ui.Render<AutoControllerInsertPage>();

        // The form only appears once the page has loaded, hence WaitForElement before typing the
        // duplicate serial.
        page.WaitForElement("input[placeholder='Enter Serial Number...']", Wait).Change("1001");
        page.Find("form").Submit();

        page.WaitForAssertion(() => Assert.Contains("A controller with serial number 1001 already exists.", page.Markup), Wait);
        // Still only the seeded controller: the refusal saved nothing.
        Assert.Single(app.Store.Controllers);
    }

    /// <summary>
    /// Name is the last path segment and Size is the UTF-8 byte count. WebkitRelativePath keeps the
    /// full path with its controller folder, which the upload service reads.
    /// </summary>
    private static BrowserFileWithPath File(string relativePath, string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text);
        var name = Path.GetFileName(relativePath);
        return new BrowserFileWithPath(new TextFile(name, bytes), new FileItem
        {
            Name = name, Size = bytes.Length, LastModified = new DateTimeOffset(Written).ToUnixTimeMilliseconds(), WebkitRelativePath = relativePath,
        });
    }

    /// <summary>
    /// Every OpenReadStream call returns a fresh MemoryStream over the same bytes, so the file can
    /// be read more than once. No size limit is applied.
    /// </summary>
    private sealed class TextFile(string name, byte[] bytes) : IBrowserFile
    {
        public string Name => name;
        public DateTimeOffset LastModified => Written;
        public long Size => bytes.Length;
        public string ContentType => "text/csv";
        public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream(bytes);
    }

    /// <summary>The real upload client, noting which upload route each file took.</summary>
    private sealed class RecordingUploads(IUploadWebService inner) : IUploadWebService
    {
        /// <summary>
        /// Route names in call order. The deflation test expects exactly one entry.
        /// </summary>
        public List<string> Calls { get; } = new();

        /// <summary>
        /// Plan verification passes straight through and is not recorded.
        /// </summary>
        public Task<UploadPlan?> VerifyUploadPlan(UploadPlan requestedPlan) => inner.VerifyUploadPlan(requestedPlan);

        public Task UploadFileDirectZip(DocumentDataModel zippedData, string controllerNumber, string path, DateTime writetime, long byteLen)
        {
            // Recorded before delegating, so the route is counted even if the inner upload throws.
            Calls.Add("zip");
            return inner.UploadFileDirectZip(zippedData, controllerNumber, path, writetime, byteLen);
        }

        public Task UploadFileDirect(DocumentDataModel data, string controllerNumber, string path, DateTime writetime, long byteLen)
        {
            Calls.Add("direct");
            return inner.UploadFileDirect(data, controllerNumber, path, writetime, byteLen);
        }
    }
}
