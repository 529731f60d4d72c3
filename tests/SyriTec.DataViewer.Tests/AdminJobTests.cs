/*
 * These tests drive the admin configuration pages through bUnit against an in-process API whose
 * in-memory store they seed beforehand and inspect afterwards. Each test starts its own app, seeds
 * rows with app.Seed, and renders one page as child content of the modal host. It then steps
 * through the dialogs with the Admin helpers, which wait for each element and act on it on the
 * renderer's thread. Assertions check both the rendered list and the stored rows. The upload tests
 * post CSV text to the API's test server under the admin's user header, so the rows they produce
 * are made by the server's upload handling.
 */
using AngleSharp.Dom;
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using SyriTec.DataViewer.Web.UI.Pages.Admin.Logs;

namespace SyriTec.DataViewer.Tests;

/// <summary>The admin configuration pages under /syritec/settings/, each a list with its dialogs.</summary>
public class AdminJobTests
{
    /// <summary>
    /// Shared timeout for every WaitForAssertion and Act. Saves and loads reach the API
    /// asynchronously, so checks keep retrying until this much time has passed.
    /// </summary>
    internal static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task ReportParameterIsCreatedForAPickedSeries()
    {
        // Each test starts its own app and disposes it, UI and API together, when the test ends.
        await using var app = await TestApp.Start();
        // This series is the picker's only option. It is picked by "Heart Rate" because
        // SeriesLabel shows DisplayName when it is set.
        app.Seed(s => s.DataSeries.Add(new DataSeriesRow { Name = "Heart Rate", DisplayName = "Heart Rate", ShortName = "HR", Units = "bpm" }));
        var page = Admin.Render<ClinicalReportParameterListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Pick(page, "Heart Rate");
        Admin.Fill(page, "Enter Display Name...", "Pulse");
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Pulse", page.Find("list-items").TextContent), Wait);
        var row = Assert.Single(app.Store.ReportParameters);
        // The first and only parameter is expected to get DisplayOrder 1.
        Assert.Equal(("Pulse", 1), (row.DisplayName, row.DisplayOrder));
    }

    [Fact]
    public async Task ReportSettingIsCreatedForAPickedSettingMapping()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.SettingMappings.Add(new SettingMappingRow { SettingName = "PumpSpeed", DisplayName = "Pump Speed" }));
        var page = Admin.Render<ClinicalReportSettingListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Pick(page, "Pump Speed");
        Admin.Fill(page, "Enter Custom Name...", "Speed");
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Speed", page.Find("list-items").TextContent), Wait);
        var row = Assert.Single(app.Store.ReportSettings);
        // The test sets neither IncludeInSummary nor SyritecOnly, so true and false are the values
        // it expects the dialog or server to give by default.
        Assert.Equal(("Speed", true, false), (row.CustomName, row.IncludeInSummary, row.SyritecOnly));
    }

    [Fact]
    public async Task ReportPlotIsInsertedWithTheSeriesAddedInItsList()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.DataSeries.Add(new DataSeriesRow { Name = "Flow", DisplayName = "Flow", ShortName = "F" }));
        var page = Admin.Render<ClinicalReportPlotListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Name...", "Flow Plot");
        // The header's Create opens a second dialog on top of the plot dialog. Pick has no scope
        // here and uses the last .blazored-modal, so the next line waits until both dialogs exist.
        Admin.Click(page, ".blazored-modal local-editable-data-plot-series-list-header button", "Create");
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".blazored-modal").Count), Wait);
        Admin.Pick(page, "Flow");
        // last: true takes the last matching input, the one in the top dialog.
        Admin.Fill(page, "Enter Min Plot Limit...", "0", last: true);
        Admin.Fill(page, "Enter Max Plot Limit...", "10", last: true);
        // Confirms only the nested series dialog, its confirm button being the last one. The
        // series must show in the plot's local list before the outer form is saved.
        Admin.Act(page, () => page.FindAll(".blazored-modal button.confirm").LastOrDefault(), e => e.Click());
        page.WaitForAssertion(() => Assert.Contains("Flow", page.Find("local-editable-data-plot-series-list-items").TextContent), Wait);
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Flow Plot", page.Find("list-items").TextContent), Wait);
        var plot = Assert.Single(app.Store.ReportPlots);
        var series = Assert.Single(plot.Series);
        // The limits typed as "0" and "10" are stored as the decimals 0m and 10m.
        Assert.Equal((0m, 10m), (series.MinPlotLimit, series.MaxPlotLimit));
    }

    [Fact]
    public async Task ReportAlarmIsCreatedForAPickedAlarmMapping()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.AlarmMappings.Add(new AlarmMappingRow { Code = 12, Index = 1, GenericName = "Low Flow" }));
        var page = Admin.Render<ClinicalReportAlarmListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Pick(page, "Low Flow");
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Low Flow", page.Find("list-items").TextContent), Wait);
        Assert.Single(app.Store.ReportAlarms);
    }

    [Fact]
    public async Task UploadedSeriesIsListedAndItsDisplayIsEdited()
    {
        await using var app = await TestApp.Start();
        // The test relies on the upload creating one series named after the CSV header column
        // "Heart Rate"; the page lists it once it loads.
        await Admin.Upload(app, "trend/day1.csv", "Timestamp,Heart Rate\n2025-03-01T10:00:00Z,80\n");
        var page = Admin.Render<DataSeriesConfigPage>(app);

        page.WaitForAssertion(() => Assert.Contains("Heart Rate", page.Find("list-items").TextContent), Wait);
        Admin.Click(page, "list-item button", "Edit");
        Admin.Fill(page, "Enter Display Name...", "Pulse");
        Admin.Fill(page, "Enter Short Name...", "HR");
        Admin.Fill(page, "Enter Units...", "bpm");
        Admin.Fill(page, "Enter Precision...", "0");
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Pulse", page.Find("list-items").TextContent), Wait);
        var row = Assert.Single(app.Store.DataSeries);
        // Name keeps the uploaded header, while the display fields take the edited values.
        Assert.Equal(("Heart Rate", "Pulse", "HR", "bpm", 0), (row.Name, row.DisplayName, row.ShortName, row.Units, row.Precision));
    }

    [Fact]
    public async Task UnitIsCreatedAndRenamed()
    {
        await using var app = await TestApp.Start();
        var page = Admin.Render<UnitsConfigPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Name...", "mmHg");
        Admin.Save(page);
        page.WaitForAssertion(() => Assert.Contains("mmHg", page.Find("list-items").TextContent), Wait);
        // Update reopens the existing unit. The single StandardUnits row checked below shows the
        // rename changed that row instead of adding a second one.
        Admin.Click(page, "list-item button", "Update");
        Admin.Fill(page, "Enter Name...", "kPa");
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("kPa", page.Find("list-items").TextContent), Wait);
        Assert.Equal("kPa", Assert.Single(app.Store.StandardUnits).Name);
    }

    [Fact]
    public async Task SettingMappingIsCreatedAndUpdated()
    {
        await using var app = await TestApp.Start();
        var page = Admin.Render<SettingsMappingListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Setting Name...", "PumpSpeed");
        Admin.Fill(page, "Enter Display Name...", "Pump Speed");
        Admin.Save(page);
        page.WaitForAssertion(() => Assert.Contains("PumpSpeed", page.Find("list-items").TextContent), Wait);
        Admin.Click(page, "list-item button", "Update");
        // In the update dialog the setting name input must become disabled, so the mapping's name
        // cannot change once it exists.
        page.WaitForAssertion(() => Assert.True(Admin.Input(page, "Enter Setting Name...").HasAttribute("disabled")), Wait);
        Admin.Fill(page, "Enter Group Name...", "Pump");
        Admin.Save(page);

        // The stored row is checked inside WaitForAssertion because the save reaches the store
        // asynchronously.
        page.WaitForAssertion(() => Assert.Equal("Pump", Assert.Single(app.Store.SettingMappings).GroupName), Wait);
    }

    [Fact]
    public async Task AlarmMappingIsCreatedWithItsPriority()
    {
        await using var app = await TestApp.Start();
        var page = Admin.Render<AlarmMappingListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Code...", "12");
        Admin.Fill(page, "Enter Index...", "1");
        Admin.Fill(page, "Enter Generic Name...", "Low Flow");
        // The priority is chosen by checking the input inside the radio option whose text is
        // "Caution".
        Admin.Act(page, () => page.FindAll(".blazored-modal radio-option").FirstOrDefault(l => l.TextContent.Trim() == "Caution")?.QuerySelector("input"), e => e.Change(true));
        Admin.Save(page);

        page.WaitForAssertion(() => Assert.Contains("Low Flow", page.Find("list-items").TextContent), Wait);
        var row = Assert.Single(app.Store.AlarmMappings);
        Assert.Equal((12, 1, AlarmPriority.Caution), (row.Code, row.Index, row.Priority));
    }

    [Fact]
    public async Task BadUploadIsLoggedListedAndDisplayed()
    {
        await using var app = await TestApp.Start();
        // The header begins with "Time", not "Timestamp". The error message checked at the end of
        // this test comes from this file.
        await Admin.Upload(app, "trend/bad.csv", "Time,Heart Rate\nx,1\n");
        var page = Admin.Render<ExceptionsLogPage>(app);

        page.WaitForAssertion(() => Assert.Contains("trend/bad.csv", page.Find("list-items").TextContent), Wait);
        Admin.Click(page, "list-item button", "Display");
        // The bad upload must leave exactly one log row; its id is the one the display link must
        // carry.
        var id = Assert.Single(app.Store.ExceptionLogs).Id;
        // Display only navigates, so the test checks the NavigationManager's Uri and renders the
        // display page with that id on the next line.
        Assert.EndsWith($"/ExceptionLog/display/{id}", app.Ui.Services.GetRequiredService<NavigationManager>().Uri);
        var display = app.Ui.Render<AutoExceptionLogDisplayPage>(p => p.Add(x => x.Id, id));
        display.WaitForAssertion(() => Assert.Contains("the header must start with 'Timestamp'", display.Markup), Wait);
    }
}

/// <summary>Steps the admin tests share: the page in the modal host, clicks, pickers, inputs, uploads.</summary>
internal static class Admin
{
    /// <summary>
    /// Renders the page inside the cascading modal host so the dialogs it opens belong to the same
    /// rendered tree and FindAll can reach them.
    /// </summary>
    public static IRenderedComponent<SyritecCascadingBlazoredModal> Render<TPage>(TestApp app) where TPage : IComponent =>
        app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<TPage>());

    /// <summary>Clicks the first element under <paramref name="selector"/> whose text is <paramref name="text"/>, once it shows.</summary>
    public static void Click(IRenderedComponent<SyritecCascadingBlazoredModal> page, string selector, string text) =>
        Act(page, () => page.FindAll(selector).FirstOrDefault(b => b.TextContent.Trim() == text), e => e.Click());

    /// <summary>Opens the first entity picker in the top dialog (or under <paramref name="scope"/>) and picks the option named <paramref name="option"/>.</summary>
    public static void Pick(IRenderedComponent<SyritecCascadingBlazoredModal> page, string option, string? scope = null)
    {
        // Scope is a function, so each find looks again after re-renders. With no scope, [^1]
        // takes the last and topmost dialog.
        IElement Scope() => scope is null ? page.FindAll(".blazored-modal")[^1] : page.Find(scope);
        // Opens the picker's toggle first; the options exist only after it has rendered open,
        // which the second Act waits for.
        Act(page, () => Scope().QuerySelector("button.select-toggle"), e => e.Click());
        Act(page, () => Scope().QuerySelectorAll("select-option").FirstOrDefault(o => o.TextContent.Trim() == option), e => e.Click());
    }

    /// <summary>Waits until <paramref name="find"/> finds an element, then acts on it on the renderer's thread (so no render comes between).</summary>
    public static void Act(IRenderedComponent<SyritecCascadingBlazoredModal> page, Func<IElement?> find, Action<IElement> act)
    {
        page.WaitForAssertion(() => Assert.NotNull(find()), AdminJobTests.Wait);
        // find() runs again on the renderer's thread because a render after the wait may have
        // replaced the element. The ! relies on the wait having just found it.
        page.InvokeAsync(() => act(find()!)).GetAwaiter().GetResult();
    }

    public static IElement Input(IRenderedComponent<SyritecCascadingBlazoredModal> page, string placeholder, bool last = false)
    {
        // Unlike Fill, this does not wait: with no matching input, indexing the empty list throws.
        var inputs = page.FindAll($".blazored-modal input[placeholder='{placeholder}']");
        return last ? inputs[^1] : inputs[0];
    }

    /// <summary>
    /// With no match, the lookup returns null, so Act keeps waiting until the input shows. last:
    /// true picks ^1 for nested dialogs.
    /// </summary>
    public static void Fill(IRenderedComponent<SyritecCascadingBlazoredModal> page, string placeholder, string value, bool last = false) =>
        Act(page, () => page.FindAll($".blazored-modal input[placeholder='{placeholder}']") is { Count: > 0 } found ? found[last ? ^1 : 0] : null, e => e.Change(value));

    /// <summary>Submits the outermost dialog's form.</summary>
    public static void Save(IRenderedComponent<SyritecCascadingBlazoredModal> page) => Act(page, () => page.FindAll(".blazored-modal form").LastOrDefault(), e => e.Submit());

    /// <summary>Uploads a file to a new controller C-1 through the API, as the upload widget does.</summary>
    public static async Task Upload(TestApp app, string path, string csv)
    {
        // Reuses controller C-1 when it exists, so repeated uploads in one test go to the same
        // controller. The ?? picks the found row or adds a new one.
        app.Seed(s => s.Controllers.FirstOrDefault(c => c.SerialNumber == "C-1") ?? s.Controllers.Add(new ControllerRow { SerialNumber = "C-1" }));
        using var client = app.Api.GetTestServer().CreateClient();
        // The user header carrying the admin's email names the caller for the API.
        client.DefaultRequestHeaders.Add(Breezer.Networking.HttpClients.ApiHttpClient.UserHeader, TestApp.AdminEmail);
        // The path holds '/', so it is escaped as a query value. The write time is fixed, so runs
        // give the same results.
        var response = await client.PostAsync($"api/Upload/UploadFileDirect?controllerNumber=C-1&path={Uri.EscapeDataString(path)}&writetime=2025-03-01T10:10:00Z",
            new StringContent(csv));
        // Throws on any non-success status. BadUploadIsLoggedListedAndDisplayed goes through here
        // too, so the server is expected to accept the bad file and log the error rather than
        // refuse the request.
        response.EnsureSuccessStatusCode();
    }
}
