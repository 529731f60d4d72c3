/*
 * Checks the rules the admin configuration pages enforce: name and code uniqueness, blocked
 * deletes for rows in use, filters, default sort orders, what a practice user may see, plot limit
 * checks, and how lists and cells line up. Each test starts its own TestApp, seeds its in-memory
 * store through app.Seed, and renders a page with Admin.Render. It then drives the page with the
 * Admin helpers (Click, Fill, Save, Pick, Act) and checks both the rendered markup and app.Store.
 * Pages load and save asynchronously, so every check that depends on a render or a save runs
 * inside WaitForAssertion with the shared Wait timeout. The theories pass a kind string that
 * chooses both the seeded data and the page, falling back to a default arm for any other value.
 */
using Bunit;
using DataViewerApi;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using SyriTec.DataViewer.Web.UI.Pages.Admin.Logs;

namespace SyriTec.DataViewer.Tests;

/// <summary>The rules the admin pages rest on: uniqueness checks, "in use" deletes, filters, default orders, permissions, plot limits.</summary>
public class AdminRuleTests
{
    /// <summary>
    /// Reuses the timeout from AdminJobTests, so both admin suites wait equally long before a
    /// retried assertion fails.
    /// </summary>
    private static readonly TimeSpan Wait = AdminJobTests.Wait;

    /// <summary>
    /// The second case differs from the seeded "PumpSpeed" only in letter case and is still
    /// expected to clash, so the uniqueness check must ignore case; "PumpSpeed2" is a new name and
    /// must save.
    /// </summary>
    [Theory]
    [InlineData("PumpSpeed", true)]
    [InlineData("PUMPSPEED", true)]
    [InlineData("PumpSpeed2", false)]
    public async Task SettingNameMustBeUnique(string name, bool taken)
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.SettingMappings.Add(new SettingMappingRow { SettingName = "PumpSpeed", DisplayName = "Pump Speed" }));
        var page = Admin.Render<SettingsMappingListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Setting Name...", name);
        Admin.Fill(page, "Enter Display Name...", "Other");
        Admin.Save(page);

        // After a clash the error is dismissed with OK, and the "Add New Setting" modal must still
        // be open, meaning the failed save did not close the editor.
        if (taken)
        {
            page.WaitForAssertion(() => Assert.Contains("Settings must be uniquely named", page.Markup), Wait);
            Admin.Click(page, ".blazored-modal button", "OK");
            page.WaitForAssertion(() => Assert.Contains("Add New Setting", page.Find(".blazored-modal").TextContent), Wait);
        }
        // The count is 1 when the name clashed (only the seeded row) and 2 when the new row was
        // stored.
        page.WaitForAssertion(() => Assert.Equal(taken ? 1 : 2, app.Store.SettingMappings.Count), Wait);
    }

    /// <summary>
    /// Only the pair (12, 1) matches the seeded row; the same code with another index, or another
    /// code with the same index, must save, so uniqueness applies to the pair and not to either
    /// field alone.
    /// </summary>
    [Theory]
    [InlineData(12, 1, true)]
    [InlineData(12, 2, false)]
    [InlineData(13, 1, false)]
    public async Task AlarmCodeAndIndexMustBeUniqueTogether(int code, int index, bool taken)
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.AlarmMappings.Add(new AlarmMappingRow { Code = 12, Index = 1, GenericName = "Low Flow" }));
        var page = Admin.Render<AlarmMappingListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        Admin.Fill(page, "Enter Code...", code.ToString());
        Admin.Fill(page, "Enter Index...", index.ToString());
        Admin.Fill(page, "Enter Generic Name...", "Other");
        Admin.Save(page);

        if (taken)
            page.WaitForAssertion(() => Assert.Contains("Code and Index in use", page.Markup), Wait);
        page.WaitForAssertion(() => Assert.Equal(taken ? 1 : 2, app.Store.AlarmMappings.Count), Wait);
    }

    /// <summary>
    /// Each kind picks a seed branch and a page below; "series", "unit" and "setting" have their
    /// own branches, and any other value, here "alarm", falls to the default arm of both switches.
    /// </summary>
    public static TheoryData<string> InUseCases => new() { "series", "unit", "setting", "alarm" };

    /// <summary>A row something uses ("Used") cannot be deleted and says why; a free one ("Free") is deleted after the confirm.</summary>
    [Theory]
    [MemberData(nameof(InUseCases))]
    public async Task RowInUseCannotBeDeleted(string kind)
    {
        await using var app = await TestApp.Start();
        // The seed returns the tooltip expected on the blocked Delete and a delegate that reads
        // the live count, so the check after the delete sees the store as it is then and not as it
        // was at seeding.
        var (reason, count) = app.Seed<(string, Func<int>)>(s =>
        {
            switch (kind)
            {
                case "series":
                    var used = s.DataSeries.Add(new DataSeriesRow { Name = "Used", DisplayName = "Used", ShortName = "U" });
                    s.DataSeries.Add(new DataSeriesRow { Name = "Free", DisplayName = "Free", ShortName = "F" });
                    s.ReportParameters.Add(new ReportParameterRow { SeriesId = used.Id });
                    return ("Series in use", () => s.DataSeries.Count);
                case "unit":
                    s.StandardUnits.Add(new StandardUnitRow { Name = "Used" });
                    s.StandardUnits.Add(new StandardUnitRow { Name = "Free" });
                    // The series stores "used" in lowercase while the unit is named "Used", yet
                    // the test expects that unit to count as in use, so the unit check is expected
                    // to ignore case.
                    s.DataSeries.Add(new DataSeriesRow { Name = "Flow", Units = "used" });
                    return ("Standard unit in use", () => s.StandardUnits.Count);
                case "setting":
                    var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = "Used", DisplayName = "Used" });
                    s.SettingMappings.Add(new SettingMappingRow { SettingName = "Free", DisplayName = "Free" });
                    s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id });
                    return ("Setting Mapping in use", () => s.SettingMappings.Count);
                default:
                    var alarm = s.AlarmMappings.Add(new AlarmMappingRow { Code = 1, GenericName = "Used" });
                    s.AlarmMappings.Add(new AlarmMappingRow { Code = 2, GenericName = "Free" });
                    s.ReportAlarms.Add(new ReportAlarmRow { AlarmId = alarm.Id });
                    return ("Alarm Mapping in use", () => s.AlarmMappings.Count);
            }
        });
        var page = kind switch
        {
            "series" => Admin.Render<DataSeriesConfigPage>(app),
            "unit" => Admin.Render<UnitsConfigPage>(app),
            "setting" => Admin.Render<SettingsMappingListPage>(app),
            _ => Admin.Render<AlarmMappingListPage>(app),
        };

        // Both lookups sit inside the retry because the rows render after the page loads. Until
        // the "Used" row appears, Delete returns null, HasAttribute gives null and Assert.True
        // fails, so the block retries. For "Free", a missing button turns into true through "??
        // true", so Assert.False passes only when the button exists and is enabled.
        page.WaitForAssertion(() =>
        {
            Assert.True(Delete(page, "Used")?.HasAttribute("disabled"));
            Assert.Equal(reason, Delete(page, "Used")!.GetAttribute("title"));
            Assert.False(Delete(page, "Free")?.HasAttribute("disabled") ?? true);
        }, Wait);
        // Act takes a lambda instead of an element so the button is looked up again at the moment
        // of the click.
        Admin.Act(page, () => Delete(page, "Free"), e => e.Click());
        Admin.Click(page, ".blazored-modal button", "Yes");

        // One row left means only "Used" survived and "Free" was deleted after the Yes
        // confirmation.
        page.WaitForAssertion(() => Assert.Equal(1, count()), Wait);
        page.WaitForAssertion(() => Assert.DoesNotContain("Free", page.Find("list-items").TextContent), Wait);
    }

    /// <summary>
    /// Returns the Delete button of the first list item whose text contains the given name. It
    /// returns null when that row or its button is not rendered yet, which the callers turn into a
    /// failed assertion that is retried.
    /// </summary>
    private static AngleSharp.Dom.IElement? Delete(IRenderedComponent<SyritecCascadingBlazoredModal> page, string row) =>
        page.FindAll("list-item").FirstOrDefault(r => r.TextContent.Contains(row))?.QuerySelectorAll("button").FirstOrDefault(b => b.TextContent.Trim() == "Delete");

    /// <summary>
    /// Each case is "kind:value" followed by the name of the single row that must remain. For
    /// settings and alarms the value is the index of the filter checkbox, for parameters it is the
    /// option to pick, and for series it is unused because the test types "intern" into the search
    /// box.
    /// </summary>
    public static TheoryData<string, string> Filters => new()
    {
        { "settings:0", "InSummary" },
        { "settings:1", "Internal" },
        { "alarms:0", "Internal" },
        { "parameters:Flow", "InSummary" },
        { "series:keywords", "Internal" },
    };

    /// <summary>Three rows of each kind: "InSummary" (in summary, on Flow), "Internal" (Syritec only), "Plain".</summary>
    [Theory]
    [MemberData(nameof(Filters))]
    public async Task FilterKeepsOnlyMatchingRows(string filter, string kept)
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var flow = s.DataSeries.Add(new DataSeriesRow { Name = "Flow", DisplayName = "Flow" });
            // Each tuple is (name, in summary, Syritec only). The InSummary parameter reuses the
            // Flow series, so filtering parameters by Flow keeps only that row.
            foreach (var (name, summary, internalOnly) in new[] { ("InSummary", true, false), ("Internal", false, true), ("Plain", false, false) })
            {
                // The series list ends up with Flow, SInternal shown as "Internal", and SPlain:
                // three rows, matching the wait for three items below. Only one of them contains
                // "intern", so the search keeps exactly one.
                var series = summary ? flow : s.DataSeries.Add(new DataSeriesRow { Name = "S" + name, DisplayName = name == "Internal" ? "Internal" : "S" + name });
                var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = name, DisplayName = name });
                // Using the name length as the alarm code gives distinct codes (9, 8 and 5), so
                // the three alarm mappings never clash on code and index.
                var alarm = s.AlarmMappings.Add(new AlarmMappingRow { Code = name.Length, GenericName = name });
                s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id, IncludeInSummary = summary, SyritecOnly = internalOnly });
                s.ReportAlarms.Add(new ReportAlarmRow { AlarmId = alarm.Id, SyritecOnly = internalOnly });
                s.ReportParameters.Add(new ReportParameterRow { SeriesId = series.Id, DisplayName = name });
            }
            // Seed must return a value; this 0 is discarded.
            return 0;
        });
        // For example, "settings:1" splits into kind "settings" and value "1".
        var (kind, value) = (filter.Split(':')[0], filter.Split(':')[1]);
        var page = kind switch
        {
            "settings" => Admin.Render<ClinicalReportSettingListPage>(app),
            "alarms" => Admin.Render<ClinicalReportAlarmListPage>(app),
            "parameters" => Admin.Render<ClinicalReportParameterListPage>(app),
            _ => Admin.Render<DataSeriesConfigPage>(app),
        };
        // Waiting for all three rows first makes the later single-row check prove that the filter
        // removed rows, not that the list had not finished loading.
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("list-item").Count), Wait);

        if (kind == "parameters")
            Admin.Pick(page, value, "list-filter");
        else if (kind == "series")
        {
            // The search text is applied only when its form is submitted, so the input is followed
            // by a submit.
            Admin.Act(page, () => page.Find("list-filter input[type=search]"), e => e.Input("intern"));
            Admin.Act(page, () => page.Find("list-filter form"), e => e.Submit());
        }
        else
            Admin.Act(page, () => page.FindAll("list-filter input[type=checkbox]")[int.Parse(value)], e => e.Change(true));

        // Assert.Single fails unless exactly one row remains, and that row must contain the
        // expected name.
        page.WaitForAssertion(() => Assert.Contains(kept, Assert.Single(page.FindAll("list-item")).TextContent), Wait);
    }

    /// <summary>
    /// Each kind maps to one page in the switch below; any unknown kind would render the exceptions
    /// log.
    /// </summary>
    public static TheoryData<string> Orders => new() { "parameters", "settings", "plots", "alarms", "series", "units", "settingmaps", "alarmmaps", "exceptions" };

    /// <summary>Each list's default order puts "Zeta" before "Alpha" or after it, by its own key (not by name unless the key is the name).</summary>
    [Theory]
    [MemberData(nameof(Orders))]
    public async Task ListsHaveTheirDefaultOrder(string kind)
    {
        await using var app = await TestApp.Start();
        // Alpha gets rank 2 and Zeta rank 1 everywhere a rank is used. The seed returns whether
        // the chosen page is expected to list Zeta first.
        var zetaFirst = app.Seed(s =>
        {
            var now = DateTime.UtcNow;
            foreach (var (name, rank) in new[] { ("Alpha", 2), ("Zeta", 1) })
            {
                var series = s.DataSeries.Add(new DataSeriesRow { Name = name, DisplayName = name });
                s.ReportParameters.Add(new ReportParameterRow { SeriesId = series.Id, DisplayOrder = rank });
                s.ReportPlots.Add(new ReportPlotRow { Name = name, DisplayOrder = rank });
                s.StandardUnits.Add(new StandardUnitRow { Name = name });
                // Prefixing the rank gives the setting names "2Alpha" and "1Zeta", so a list
                // sorted by setting name would put Zeta first, while the settingmaps case expects
                // Alpha first.
                var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = rank + name, DisplayName = name });
                s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id, CustomName = name, DisplayOrder = rank });
                // The rank doubles as the alarm code (Zeta 1, Alpha 2), so the alarmmaps case
                // listing Zeta first matches an ascending code order.
                var alarm = s.AlarmMappings.Add(new AlarmMappingRow { Code = rank, GenericName = name });
                s.ReportAlarms.Add(new ReportAlarmRow { AlarmId = alarm.Id });
                // Zeta is stamped one minute ago and Alpha two minutes ago, so Zeta is the newer
                // entry; the exceptions case expects Zeta first, meaning newest first.
                s.ExceptionLogs.Add(new ExceptionLogRow { Timestamp = now.AddMinutes(-rank), Source = "Test", Message = name });
            }
            // True where Zeta must come first: DisplayOrder 1 before 2 for parameters, settings
            // and plots, code 1 for alarm mappings, and newer time for exceptions. The other lists
            // are expected to start with Alpha.
            return kind is "parameters" or "settings" or "plots" or "alarmmaps" or "exceptions";
        });
        IRenderedComponent<SyritecCascadingBlazoredModal> page = kind switch
        {
            "parameters" => Admin.Render<ClinicalReportParameterListPage>(app),
            "settings" => Admin.Render<ClinicalReportSettingListPage>(app),
            "plots" => Admin.Render<ClinicalReportPlotListPage>(app),
            "alarms" => Admin.Render<ClinicalReportAlarmListPage>(app),
            "series" => Admin.Render<DataSeriesConfigPage>(app),
            "units" => Admin.Render<UnitsConfigPage>(app),
            "settingmaps" => Admin.Render<SettingsMappingListPage>(app),
            "alarmmaps" => Admin.Render<AlarmMappingListPage>(app),
            _ => Admin.Render<ExceptionsLogPage>(app),
        };

        page.WaitForAssertion(() =>
        {
            var rows = page.FindAll("list-item").Select(r => r.TextContent).ToList();
            // Each kind has exactly two seeded rows, so any other count means the list is still
            // loading or holds extra rows.
            Assert.Equal(2, rows.Count);
            Assert.Contains(zetaFirst ? "Zeta" : "Alpha", rows[0]);
        }, Wait);
    }

    /// <summary>Without CanEditReportConfiguration the lists offer no actions and hide Syritec-only items.</summary>
    [Fact]
    public async Task PracticeUserSeesNoActionsAndNoSyritecOnlyItems()
    {
        // The signed-in email matches a user who is an admin of a practice. The test expects this
        // user to see only shared items and no buttons at all.
        await using var app = await TestApp.Start("nurse@clinic.test");
        app.Seed(s =>
        {
            var practice = s.Practices.Add(new PracticeRow { Name = "Clinic" });
            s.Users.Add(new UserRow { Email = "nurse@clinic.test", PracticeId = practice.Id, IsAdmin = true });
            foreach (var (name, internalOnly) in new[] { ("Shared", false), ("Internal", true) })
            {
                var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = name, DisplayName = name });
                s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id, SyritecOnly = internalOnly });
            }
            return 0;
        });
        var page = Admin.Render<ClinicalReportSettingListPage>(app);

        // The Syritec-only "Internal" setting must be hidden, leaving the single "Shared" row.
        page.WaitForAssertion(() => Assert.Contains("Shared", Assert.Single(page.FindAll("list-item")).TextContent), Wait);
        // Runs after the single row has appeared, so an empty result means the buttons are absent
        // rather than not yet rendered.
        Assert.Empty(page.FindAll("list-actions button, list-item button"));
    }

    [Fact]
    public async Task PlotSeriesMaxLimitMustBeAboveMin()
    {
        await using var app = await TestApp.Start();
        app.Seed(s => s.DataSeries.Add(new DataSeriesRow { Name = "Flow", DisplayName = "Flow" }));
        var page = Admin.Render<ClinicalReportPlotListPage>(app);

        Admin.Click(page, "list-actions button", "Create");
        // Creating a series inside the plot editor opens a second modal on top of the first, and
        // the wait checks that both are open before any field is filled.
        Admin.Click(page, ".blazored-modal local-editable-data-plot-series-list-header button", "Create");
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".blazored-modal").Count), Wait);
        Admin.Pick(page, "Flow");
        // Min and max are both 5: equal limits must be rejected, because the max has to be
        // strictly above the min.
        Admin.Fill(page, "Enter Min Plot Limit...", "5", last: true);
        Admin.Fill(page, "Enter Max Plot Limit...", "5", last: true);
        Admin.Save(page);

        // [^1] is the topmost modal, the series editor. The error appears there, and the count of
        // 2 shows that the failed save closed neither modal.
        page.WaitForAssertion(() => Assert.Contains("Max Plot Limit must be above Min Plot Limit.", page.FindAll(".blazored-modal")[^1].TextContent), Wait);
        Assert.Equal(2, page.FindAll(".blazored-modal").Count);
    }

    [Fact]
    public async Task PlotUpdateSavesItsSeriesListAsEdited()
    {
        await using var app = await TestApp.Start();
        // keptId is the stored id of the plot's first series entry, Flow, taken before the edit.
        var keptId = app.Seed(s =>
        {
            var flow = s.DataSeries.Add(new DataSeriesRow { Name = "Flow", DisplayName = "Flow" });
            var rate = s.DataSeries.Add(new DataSeriesRow { Name = "Rate", DisplayName = "Rate" });
            var plot = s.ReportPlots.Add(new ReportPlotRow { Name = "Both", Series = [new() { SeriesId = flow.Id, DisplayOrder = 1 }, new() { SeriesId = rate.Id, DisplayOrder = 2 }] });
            return plot.Series[0].Id;
        });
        var page = Admin.Render<ClinicalReportPlotListPage>(app);

        Admin.Click(page, "list-item button", "Edit");
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("local-editable-data-plot-series-list-items list-item").Count), Wait);
        // Index 1 is the trash icon of the second listed entry, Rate; ElementAtOrDefault gives
        // null instead of throwing while the icons are missing.
        Admin.Act(page, () => page.FindAll("local-editable-data-plot-series-list-items list-item i.fa-trash").ElementAtOrDefault(1), e => e.Click());
        Admin.Fill(page, "Enter Name...", "Flow only");
        Admin.Save(page);

        // The renamed plot showing in the list confirms that the save finished before the store is
        // read.
        page.WaitForAssertion(() => Assert.Contains("Flow only", page.Find("list-items").TextContent), Wait);
        var plot = Assert.Single(app.Store.ReportPlots);
        // The stored plot must keep only the Flow entry, and with its original id, so the update
        // must not recreate the entries it keeps.
        Assert.Equal(keptId, Assert.Single(plot.Series).Id);
    }

    /// <summary>Rows drawn by src's own list items keep their cells under the headers the model's columns give.</summary>
    [Theory]
    [InlineData("settings", "Order", "7")]
    [InlineData("plots", "Order", "7")]
    [InlineData("series", "Short Name", "HR")]
    public async Task ListCellsLineUpWithTheirHeaders(string kind, string header, string value)
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = "Speed", DisplayName = "Speed" });
            s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id, DisplayOrder = 7, IncludeInSummary = true });
            s.ReportPlots.Add(new ReportPlotRow { Name = "Plot", DisplayOrder = 7, IsPrimary = true });
            // The seed returns the series row only because Seed needs a value; the test does not
            // use it.
            return s.DataSeries.Add(new DataSeriesRow { Name = "Heart Rate", DisplayName = "Pulse", ShortName = "HR", Units = "bpm" });
        });
        var page = kind switch
        {
            "settings" => Admin.Render<ClinicalReportSettingListPage>(app),
            "plots" => Admin.Render<ClinicalReportPlotListPage>(app),
            _ => Admin.Render<DataSeriesConfigPage>(app),
        };

        page.WaitForAssertion(() =>
        {
            // Each child of the header row is one column title, and each child of the first list
            // item is one cell.
            var headers = page.Find("list-items-grid-header").Children.Select(h => h.TextContent.Trim()).ToList();
            var cells = page.Find("list-item").Children.Select(c => c.TextContent.Trim()).ToList();
            Assert.Equal(headers.Count, cells.Count);
            // Equal counts plus the value at the header's position show that cells are not
            // shifted; for example, the series row must have "HR" under "Short Name".
            Assert.Equal(value, cells[headers.IndexOf(header)]);
        }, Wait);
    }
}
