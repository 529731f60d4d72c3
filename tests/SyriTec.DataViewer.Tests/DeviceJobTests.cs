/*
 * Covers the device pages end to end: the paged controller list, creating, editing, viewing and
 * deleting controllers, the pump pages, the folder upload widget, and the raw data download. Each
 * test starts a TestApp, seeds its store, and renders pages through app.Ui. Pages that open modals
 * are rendered as the child content of SyritecCascadingBlazoredModal so the modals have a host to
 * render in. The Click helper waits for a button by its text. Upload.Pick stubs the JS folder
 * picker and feeds file contents to the widget's InputFile. The download test follows the URL the
 * page navigates to and fetches the file from the API's test server.
 */
using AngleSharp.Dom;
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Components.Upload;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Services;

namespace SyriTec.DataViewer.Tests;

/// <summary>The controller, pump, upload, delete and raw-download jobs.</summary>
public class DeviceJobTests
{
    /// <summary>
    /// A fixed ten-second limit for every retried assertion in this class.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task ControllerListLoadsMoreRowsWhileScrolling()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            // Controllers are added in descending order, C25 down to C01, so the ascending order
            // checked below must come from the list's own sort.
            for (int i = 25; i >= 1; i--)
                s.Controllers.Add(new ControllerRow { SerialNumber = $"C{i:00}" });
            return 0;
        });

        var page = app.Ui.Render<AutoControllerListPage>();

        // The first page reaches C20 but not C21, so it holds twenty rows; "Load more" must then
        // bring in the rest, up to C25.
        page.WaitForAssertion(() => Assert.Contains("C20", page.Markup), Wait);
        Assert.DoesNotContain("C21", page.Markup);
        // C01 appearing before C02 in the markup shows the list is sorted by serial number,
        // ascending.
        Assert.True(page.Markup.IndexOf("C01", StringComparison.Ordinal) < page.Markup.IndexOf("C02", StringComparison.Ordinal));
        Click(page, "Load more");
        page.WaitForAssertion(() => Assert.Contains("C25", page.Markup), Wait);
    }

    [Fact]
    public async Task ControllerIsCreatedAndEditedInTheModal()
    {
        await using var app = await TestApp.Start();
        var host = app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<AutoControllerListPage>());
        // With an empty store the page shows "No items found"; waiting for that text also confirms
        // the page has loaded before Create New is clicked.
        host.WaitForAssertion(() => Assert.Contains("No items found", host.Markup), Wait);

        Click(host, "Create New");
        host.WaitForElement("input[placeholder='Enter Serial Number...']", Wait).Change("7001");
        host.Find("input[placeholder='Enter Notes...']").Change("bench unit");
        host.Find(".blazored-modal form").Submit();
        host.WaitForAssertion(() => Assert.Contains("7001", host.Find("list-items").TextContent), Wait);

        Click(host, "Update");
        // The form is filled only once the notes field shows the stored value, so the typed change
        // cannot be overwritten by the form's own load.
        host.WaitForAssertion(() => Assert.Equal("bench unit", host.Find(".blazored-modal input[placeholder='Enter Notes...']").GetAttribute("value")), Wait);
        host.Find(".blazored-modal input[placeholder='Enter Notes...']").Change("in clinic");
        host.Find(".blazored-modal form").Submit();
        // Reading through Seed on each retry picks up the store's current value once the update
        // lands.
        host.WaitForAssertion(() => Assert.Equal("in clinic", app.Seed(s => s.Controllers.Single().Notes)), Wait);
    }

    [Fact]
    public async Task ControllerDisplayShowsPracticeAndAllocationHistory()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "5005", Notes = "spare" });
            var first = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "UTC" });
            var second = s.Practices.Add(new PracticeRow { Name = "Lake Clinic", TimeZoneId = "UTC" });
            // Setting the clock before each Allocate gives the two allocations different times,
            // with the Lake Clinic one later and so current.
            s.Clock = () => new DateTime(2025, 1, 10, 9, 0, 0, DateTimeKind.Utc);
            s.Allocate(c.Id, first.Id);
            s.Clock = () => new DateTime(2025, 2, 20, 9, 0, 0, DateTimeKind.Utc);
            s.Allocate(c.Id, second.Id);
            return c.Id;
        });

        var page = app.Ui.Render<AutoControllerDisplayPage>(p => p.Add(x => x.Id, id));

        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("list-items list-item").Count), Wait);
        page.WaitForAssertion(() => Assert.Contains("Assigned Practice", page.Markup), Wait);
        Assert.Contains("Controller 5005", page.Markup);
        var rows = page.FindAll("list-items list-item").Select(r => r.TextContent).ToList();
        // The history lists the newest allocation first, so Lake Clinic comes first and Harbour
        // Clinic second; the Harbour row carries the date of the later allocation.
        Assert.StartsWith("Lake Clinic", rows[0].Trim());
        Assert.Contains("Harbour Clinic", rows[1]);
        Assert.Contains("20 Feb 2025", rows[1]);
    }

    [Fact]
    public async Task PumpIsInsertedDisplayedUpdatedAndListed()
    {
        await using var app = await TestApp.Start();

        var insert = app.Ui.Render<AutoPumpInsertPage>();
        insert.WaitForElement("input[placeholder='Enter Name...']", Wait).Change("Pump A");
        insert.Find("input[placeholder='Enter Serial Number...']").Change("P-100");
        insert.Find("form").Submit();
        insert.WaitForAssertion(() => Assert.Single(app.Store.Pumps), Wait);
        // The single stored pump's id is what the update and display pages are given.
        var id = app.Store.Pumps.Single().Id;

        var update = app.Ui.Render<AutoPumpUpdatePage>(p => p.Add(x => x.Id, id));
        update.WaitForAssertion(() => Assert.Equal("Pump A", update.Find("input[placeholder='Enter Name...']").GetAttribute("value")), Wait);
        update.Find("input[placeholder='Enter Name...']").Change("Pump B");
        update.Find("form").Submit();
        update.WaitForAssertion(() => Assert.Equal("Pump B", app.Seed(s => s.Pumps.Single().Name)), Wait);

        var display = app.Ui.Render<AutoPumpDisplayPage>(p => p.Add(x => x.Id, id));
        display.WaitForAssertion(() => Assert.Contains("P-100", display.Markup), Wait);
        var list = app.Ui.Render<AutoPumpListPage>();
        list.WaitForAssertion(() => Assert.Contains("Pump B", list.Markup), Wait);
    }

    [Fact]
    public async Task UploadWidgetStoresTheFolderAndListsTheResults()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.Controllers.Add(new ControllerRow { SerialNumber = "1002" }));

        // Only the two CSV files under Trend and Events count toward the "Uploaded 2 of 2" total;
        // notes.txt is picked but expected not to be sent.
        var widget = Upload.Pick(app, "Controller_1002",
            ("Trend/t1.csv", "Timestamp,Flow\n2025-03-01T10:00:00Z,4.5\n2025-03-01T10:05:00Z,4.6\n"),
            ("Events/e1.csv", "Timestamp,Code,Index,Description\n2025-03-01T11:00:00Z,5,1,Low flow\n"),
            ("notes.txt", "not sent"));

        widget.WaitForAssertion(() => Assert.Contains("Complete", widget.Find("upload-widget").TextContent), Wait);
        widget.Find("popup-trigger").Click();
        Assert.Contains("Uploaded 2 of 2", widget.Markup);
        Assert.Contains("t1.csv", widget.Markup);
        // Paths are stored relative to the picked folder, without the "Controller_1002" prefix,
        // and are sorted so the upload order does not matter.
        Assert.Equal(["Events/e1.csv", "Trend/t1.csv"], app.Seed(s => s.Files.Select(f => f.Path).Order().ToArray()));
        // The trend file holds two data rows, the events file one event, and the Flow column
        // header is expected to create a data series.
        Assert.Equal(2, app.Seed(s => s.Points.Values.Sum(p => p.Count)));
        Assert.Single(app.Store.Events);
        Assert.Contains(app.Store.DataSeries, d => d.Name == "Flow");
    }

    [Fact]
    public async Task ControllerIsDeletedAfterTypingItsSerial()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "1003" });
            // Only controller 1003 owns a stored file, and the store must end with no files, so
            // deleting the controller removes its files too.
            s.Files.Add(new StoredFile { ControllerId = c.Id, Path = "raw.csv" });
            return s.Controllers.Add(new ControllerRow { SerialNumber = "1004" });
        });
        var host = app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<AutoControllerListPage>());
        // Each row loads its actions on its own: wait for both, so the first Delete is row 1003's.
        host.WaitForAssertion(() => Assert.Equal(2, host.FindAll("button").Count(b => b.TextContent.Trim() == "Delete")), Wait);

        Click(host, "Delete");
        host.WaitForAssertion(() => Assert.Contains("Enter '1003' to confirm deletion", host.Markup), Wait);
        IElement Confirm() => host.Find(".blazored-modal button.confirm");
        // "100" is only a prefix of the serial, and Confirm must stay disabled until the exact
        // serial "1003" is typed.
        host.Find(".blazored-modal input").Change("100");
        Assert.True(Confirm().HasAttribute("disabled"));
        host.Find(".blazored-modal input").Change("1003");
        Confirm().Click();

        host.WaitForAssertion(() => Assert.DoesNotContain("1003", host.Find("list-items").TextContent), Wait);
        host.WaitForAssertion(() => Assert.Equal(["1004"], app.Seed(s => s.Controllers.Select(c => c.SerialNumber).ToArray())), Wait);
        Assert.Empty(app.Store.Files);
    }

    [Fact]
    public async Task RawDataDownloadHoldsTheRowsOfTheRangeInThePracticeZone()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "1005" });
            s.Allocate(c.Id, s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Australia/Sydney" }).Id);
            // Sydney is UTC+11 in March: the rows fall on 2 March 01:00, 2 March 21:00 and 3 March 23:00 there.
            string[] lines = ["Timestamp,Flow", "2025-03-01T14:00:00Z,1", "2025-03-02T10:00:00Z,2", "2025-03-03T12:00:00Z,3"];
            // The CSV is parsed and committed straight into the store, giving the controller three
            // trend rows without going through the upload widget.
            var read = CsvImporter.Parse(Common.Enums.FileImportType.Trend, string.Join("\n", lines));
            CsvImporter.Commit(s, c, "Trend/t.csv", 90, DateTime.UtcNow, Common.Enums.FileImportType.Trend, read);
            return c.Id;
        });
        var host = app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<AutoControllerDisplayPage>(c => c.Add(x => x.Id, id)));

        Click(host, "Download Raw Data");
        // The range is expected to default to the first and last rows, shown in the practice's own
        // zone, which the modal names.
        host.WaitForAssertion(() => Assert.Equal("2025-03-02T01:00", host.FindAll("input[type=datetime-local]")[0].GetAttribute("value")), Wait);
        Assert.Contains("Australia/Sydney", host.Find(".blazored-modal").TextContent);
        Assert.Equal("2025-03-03T23:00", host.FindAll("input[type=datetime-local]")[1].GetAttribute("value"));
        // The times typed are the times sent: from 02:00 leaves out the 01:00 row, to 22:00 the next day's 23:00 one.
        await host.FindAll("input[type=datetime-local]")[0].ChangeAsync("2025-03-02T02:00");
        await host.FindAll("input[type=datetime-local]")[1].ChangeAsync("2025-03-02T22:00");
        host.Find(".blazored-modal form").Submit();

        // Submitting the form navigates to a download URL carrying an access-ticket query
        // parameter; the test fetches that URL from the API test server.
        var navigation = app.Ui.Services.GetRequiredService<NavigationManager>();
        host.WaitForAssertion(() => Assert.Contains("access-ticket=", navigation.Uri), Wait);
        var file = await app.Api.GetTestServer().CreateClient().GetStringAsync(navigation.Uri);
        // Only the middle row falls inside the typed local range, so it is the only one the file
        // may hold.
        Assert.DoesNotContain("2025-03-01T14:00:00Z,1", file);
        Assert.Contains("2025-03-02T10:00:00Z,2", file);
        Assert.DoesNotContain("2025-03-03T12:00:00Z,3", file);
    }

    /// <summary>Clicks the first button with this text once it is there (rows and actions load asynchronously).</summary>
    internal static void Click<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click(), Wait);
}

/// <summary>Picks a folder in the upload widget as the browser would: the files and their folder-relative paths.</summary>
internal static class Upload
{
    /// <summary>
    /// The stubbed folder picker returns FileItem metadata with each path under the folder name,
    /// while InputFile receives the contents. Both sides share each file's base name and
    /// modification time, and the size is the UTF-8 byte count of the text.
    /// </summary>
    public static IRenderedComponent<UploadWidget> Pick(TestApp app, string folder, params (string Path, string Text)[] files)
    {
        var module = app.Ui.JSInterop.SetupModule("/js/folderSelect.js");
        var changed = new DateTimeOffset(2025, 3, 4, 0, 0, 0, TimeSpan.Zero);
        // The "_ => true" predicate makes the stub answer SelectDirectory whatever arguments it is
        // called with.
        module.Setup<FileItem[]>("SelectDirectory", _ => true).SetResult(files.Select(f => new FileItem
        {
            Name = Path.GetFileName(f.Path), Size = System.Text.Encoding.UTF8.GetByteCount(f.Text),
            LastModified = changed.ToUnixTimeMilliseconds(), WebkitRelativePath = $"{folder}/{f.Path}",
        }).ToArray());
        var widget = app.Ui.Render<UploadWidget>();
        // UploadFiles acts as the browser's file selection on the widget's InputFile, handing over
        // each text as a text/csv file.
        widget.FindComponent<InputFile>().UploadFiles(files.Select(f => InputFileContent.CreateFromText(f.Text, Path.GetFileName(f.Path), changed, "text/csv")).ToArray());
        return widget;
    }
}
