/*
 * Drives the clinical report page end to end through bUnit, always against the same seeded data.
 * Each test starts a TestApp and stores a practice, controller, patients, series, events and
 * report configuration with SeedReport. It then renders the page in the modal host with
 * OpenReportPage and fills the create dialog through CreateReport. Pick, CreateReport, Text, the
 * seed and Wait are public statics that ReportRuleTests imports. Every expected time follows from
 * the hourly data ending at 2 Mar 23:00 UTC: the dialog turns that into an end of 3 Mar 10:00 in
 * the practice's zone, and the header's window runs back one duration from that end.
 */
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Breezer.Web.UI.Interop;
using Bunit;
using DataViewerApi;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using SyriTec.DataViewer.Web.UI.Services;

namespace SyriTec.DataViewer.Tests;

/// <summary>The clinical report jobs: open, create, view, time zone, export.</summary>
public class ReportJobTests
{
    /// <summary>
    /// Timeout for every polling wait here and in ReportRuleTests; rendering and data loading are
    /// asynchronous, so each check retries until it passes or this much time has gone.
    /// </summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    /// <summary>The start of the seeded data: 48 hourly points from here, the last at 2 Mar 23:00 UTC (3 Mar 10:00 in Sydney).</summary>
    public static readonly DateTime DataStart = new(2025, 3, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>Ids of what <see cref="SeedReport"/> stores.</summary>
    public sealed record Seeded(Guid Practice, Guid Controller, Guid Patient, Guid Flow, Guid Speed, Guid SpeedSetting);

    /// <summary>
    /// A Sydney practice with controller C-1001 and patient P-42 (and P-07 without a controller); series
    /// Flow (4, 4.25, 4.5, 4.75 repeating; 2 places, L/min), Speed and the setting source SpeedSet (2600,
    /// 2700 from 2 Mar 06:00 UTC); events Low Flow (Critical, 10/1) at hours 5 and 20, Power High
    /// (Warning, 20/0) at hour 40 and an unmapped one at 41; the report configuration naming them, with
    /// a primary plot "Flow plot" and another "Speed plot".
    /// </summary>
    public static Seeded SeedReport(TestApp app) => app.Seed(s =>
    {
        // The practice zone decides how the seeded UTC times are shown; Sydney is at UTC+11 in
        // early March, which gives the local times the tests expect.
        var practice = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Australia/Sydney" });
        var controller = s.Controllers.Add(new ControllerRow { SerialNumber = "C-1001" });
        // The allocation here, and the ControllerId on P-42 below, let the create dialog reach the
        // controller's data range once the patient is picked.
        s.Allocate(controller.Id, practice.Id);
        var patient = s.Patients.Add(new PatientRow { Identifier = "P-42", PracticeId = practice.Id, ControllerId = controller.Id, ImplantDate = new DateTime(2025, 2, 20) });
        // P-07 has no ControllerId, which is the case the create dialog rejects with "Patient must
        // have a controller."
        s.Patients.Add(new PatientRow { Identifier = "P-07", PracticeId = practice.Id });
        var flow = s.DataSeries.Add(new DataSeriesRow { Name = "Flow", DisplayName = "Flow", ShortName = "FLO", Units = "L/min", Precision = 2 });
        var speed = s.DataSeries.Add(new DataSeriesRow { Name = "Speed", DisplayName = "Speed", ShortName = "SPD", Units = "rpm", Precision = 0 });
        var speedSet = s.DataSeries.Add(new DataSeriesRow { Name = "SpeedSet", DisplayName = "SpeedSet", ShortName = "SET", Precision = 0 });
        // 48 hourly timestamps starting at DataStart; the index h of each one is the hour number
        // used by the series and events below.
        var hours = Enumerable.Range(0, 48).Select(h => DataStart.AddHours(h)).ToList();
        // h % 4 * 0.25 cycles through 0, 0.25, 0.5, 0.75, so any run of whole cycles averages
        // 4.375, with a min of 4 and a max of 4.75; the decimal literal keeps the quarters exact.
        s.Points[(controller.Id, flow.Id)] = hours.Select((t, h) => new Point(t, 4 + h % 4 * 0.25m, Guid.Empty)).ToList();
        // Speed rises by one rpm per hour, from 2600 at hour 0 to 2647 at hour 47.
        s.Points[(controller.Id, speed.Id)] = hours.Select((t, h) => new Point(t, 2600 + h, Guid.Empty)).ToList();
        // The setting source steps from 2600 to 2700 at hour 30 (2 Mar 06:00 UTC, 17:00 in
        // Sydney), so windows that include that hour show one change with a previous value.
        s.Points[(controller.Id, speedSet.Id)] = hours.Select((t, h) => new Point(t, h < 30 ? 2600 : 2700, Guid.Empty)).ToList();
        // Each tuple is hour, code, index; the (99, 9) event at hour 41 gets no alarm mapping
        // below, so it never shows in alarm lists or counts.
        foreach (var (h, code, index) in new[] { (5, 10, 1), (20, 10, 1), (40, 20, 0), (41, 99, 9) })
            s.Events.Add(new EventRow { ControllerId = controller.Id, Timestamp = DataStart.AddHours(h), Code = code, Index = index });

        // Flow is the only report parameter, so the parameters table has exactly one row; Speed
        // appears only through its plot.
        s.ReportParameters.Add(new ReportParameterRow { SeriesId = flow.Id, DisplayOrder = 1 });
        // The setting takes its values from the SpeedSet series but is shown under its own display
        // name and units.
        var setting = s.SettingMappings.Add(new SettingMappingRow { SettingName = "SPEED_SET", DisplayName = "Speed Setpoint", SourceSeriesId = speedSet.Id, DisplayUnits = "rpm" });
        s.ReportSettings.Add(new ReportSettingRow { SettingId = setting.Id, DisplayOrder = 1, IncludeInSummary = true });
        // Each mapping is matched to events by code and index: (10, 1) takes the two Low Flow
        // events at hours 5 and 20, and (20, 0) takes the Power High one at hour 40.
        foreach (var (code, index, name, priority) in new[] { (10, 1, "Low Flow", AlarmPriority.Critical), (20, 0, "Power High", AlarmPriority.Warning) })
            s.ReportAlarms.Add(new ReportAlarmRow { AlarmId = s.AlarmMappings.Add(new AlarmMappingRow { Code = code, Index = index, GenericName = name, Priority = priority }).Id });
        // Only the primary plot is visible when the report first renders; the Speed plot appears
        // once its button in the plot selection is pressed.
        s.ReportPlots.Add(new ReportPlotRow { Name = "Flow plot", DisplayOrder = 1, IsPrimary = true, Series = [new ReportPlotSeriesRow { SeriesId = flow.Id, IsSelectedByDefault = true }] });
        s.ReportPlots.Add(new ReportPlotRow { Name = "Speed plot", DisplayOrder = 2, Series = [new ReportPlotSeriesRow { SeriesId = speed.Id, Color = DataSeriesColor.Green, IsSelectedByDefault = true }] });
        // The ids let tests change seeded rows later or call the report service directly.
        return new Seeded(practice.Id, controller.Id, patient.Id, flow.Id, speed.Id, setting.Id);
    });

    /// <summary>The /Report page inside the modal host, as the router shows it.</summary>
    public static IRenderedComponent<SyritecCascadingBlazoredModal> OpenReportPage(TestApp app)
    {
        // The page is rendered as the child of the modal host so the create dialog it opens has a
        // modal to render into.
        var host = app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<ClinicalReportPage>());
        // Waits for the create dialog's form, the state every test starts from.
        host.WaitForElement(".blazored-modal clinical-report-create-modal form", Wait);
        return host;
    }

    /// <summary>Picks the option starting with <paramref name="text"/> in the select inside <paramref name="scope"/>.</summary>
    public static void Pick(IRenderedComponent<SyritecCascadingBlazoredModal> host, string scope, string text)
    {
        // Opens the drop-down first, because its options are only rendered after the toggle is
        // pressed.
        host.Find($"{scope} button.select-toggle").Click();
        // First throws until a matching option exists, and WaitForAssertion retries on that, so
        // the click lands as soon as the option renders; matching is an ordinal prefix, so "UTC"
        // picks the first option whose text begins with it.
        host.WaitForAssertion(() => host.FindAll($"{scope} select-option").First(o => o.TextContent.Trim().StartsWith(text, StringComparison.Ordinal)).Click(), Wait);
    }

    /// <summary>Picks the patient, waits for its controller's data range, sets the duration and creates the report.</summary>
    public static void CreateReport(IRenderedComponent<SyritecCascadingBlazoredModal> host, string duration = "Day1")
    {
        // Choosing P-42 makes the dialog load the data range of the patient's controller.
        Pick(host, ".blazored-modal", "P-42");
        // The end date moving to 2025-03-03 shows the range has loaded; changing the duration or
        // submitting before that would race the update.
        host.WaitForAssertion(() => Assert.Equal("2025-03-03", host.Find(".blazored-modal input[type=date]").GetAttribute("value")), Wait);
        // The duration is set by enum member name, such as Day1, Days3 or Week1.
        host.Find(".blazored-modal editor-for-report-duration select").Change(duration);
        host.Find(".blazored-modal form").Submit();
        // The report element appearing and the modal closing together mark a successful create; a
        // validation error keeps the modal open and fails the second wait.
        host.WaitForElement("clinical-report", Wait);
        host.WaitForAssertion(() => Assert.Empty(host.FindAll(".blazored-modal")), Wait);
    }

    /// <summary>
    /// Collapses each run of whitespace to one space and trims, so assertions compare visible text
    /// however the markup splits it across lines and elements.
    /// </summary>
    public static string Text(IRenderedComponent<SyritecCascadingBlazoredModal> host, string selector) =>
        Regex.Replace(host.Find(selector).TextContent, @"\s+", " ").Trim();

    [Fact]
    public async Task ReportPageOpensTheCreateDialogAndTheNavLinkReopensIt()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);

        var host = OpenReportPage(app);
        Assert.Equal("Create Report", Text(host, ".blazored-modal-title"));
        CreateReport(host);
        // The default Day1 window is 1 Mar 23:00 to 2 Mar 23:00 UTC (hours 23 to 47). Only the
        // Power High event at hour 40 falls inside it, so exactly one alarm is listed.
        Assert.Single(host.FindAll("alarm-items alarm"));

        // The nav link's event is raised on the renderer's dispatcher because its handlers render
        // the dialog again.
        await host.InvokeAsync(() => app.Ui.Services.GetRequiredService<ReportPageNavLinkClickedService>().OnReportPageClicked(this));
        // The dialog reopens as an edit of the report shown, keeping the patient chosen before.
        host.WaitForAssertion(() => Assert.Equal("Edit Report", Text(host, ".blazored-modal-title")), Wait);
        Assert.Equal("P-42", Text(host, ".blazored-modal select-for-entity-model button"));
        host.Find(".blazored-modal editor-for-report-duration select").Change("Days3");
        host.Find(".blazored-modal form").Submit();
        // Days3 moves the start back to 28 Feb 10:00 while the end stays at the controller's last
        // data.
        host.WaitForAssertion(() => Assert.Contains("10:00 AM 28 Feb 2025 to 10:00 AM 3 Mar 2025", Text(host, "report-configuration")), Wait);
        // The wider window takes in the events at hours 5, 20 and 40; the unmapped one at hour 41
        // is not listed, so there are three.
        host.WaitForAssertion(() => Assert.Equal(3, host.FindAll("alarm-items alarm").Count), Wait);
    }

    [Fact]
    public async Task CreateDialogBuildsTheReportOfThePatientsLatestData()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var host = OpenReportPage(app);

        CreateReport(host);

        // The header holds the zone, patient, controller, window, duration and implant date in one
        // text block, so each is checked as a substring.
        var header = Text(host, "report-configuration");
        Assert.Contains("Australia/Sydney", header);
        Assert.Contains("P-42", header);
        Assert.Contains("C-1001", header);
        // Day1 ends at the last data, 3 Mar 10:00 in Sydney, and starts 24 hours earlier.
        Assert.Contains("10:00 AM 2 Mar 2025 to 10:00 AM 3 Mar 2025", header);
        Assert.Contains("24 Hours", header);
        // The implant date comes from the patient's seeded ImplantDate.
        Assert.Contains("20 Feb 2025", header);
    }

    [Fact]
    public async Task ReportShowsParametersSettingsPlotsAndAlarms()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var host = OpenReportPage(app);
        CreateReport(host, "Days3");

        // 48 values 4, 4.25, 4.5, 4.75: the mean 4.375 is shown at the series' 2 places.
        Assert.Equal("Flow (L/min) 4.38 4.00 4.75", Text(host, "parameters parameter"));
        // Current value 2700, previous value 2600, and the change at hour 30 shown in Sydney time
        // as 17:00.
        Assert.Equal("Speed Setpoint (rpm) 2700 2600 02 Mar 2025 17:00:00", Text(host, "settings setting"));
        // Before any selection, only the primary plot's plotter is not hidden.
        Assert.Equal(["Flow plot"], host.FindAll("graph-plotter:not([hidden]) header h3").Select(h => h.TextContent));
        host.FindAll("plot-selection button").Single(b => b.TextContent.Trim() == "Speed plot").Click();
        host.WaitForAssertion(() => Assert.Equal(["Flow plot", "Speed plot"], host.FindAll("graph-plotter:not([hidden]) header h3").Select(h => h.TextContent)), Wait);
        // Priority groups appear in priority order with their occurrence counts: two Low Flow
        // under Critical and one Power High under Warning. Whitespace is stripped before
        // comparing, so markup layout does not matter.
        Assert.Equal(["Critical2", "Warning1"], host.FindAll("alarm-dropdown > .priority").Select(p => Regex.Replace(p.QuerySelector("alarm-group")!.TextContent, @"\s+", "")));

        // The custom zoom control opens a dialog with Min and Max inputs.
        host.Find("series-graph-zoom-controls custom").Click();
        host.WaitForElement(".blazored-modal #Min", Wait).Change("5");
        host.Find(".blazored-modal #Max").Change("3");
        host.Find(".blazored-modal form").Submit();
        // Min 5 with Max 3 fails validation and keeps the dialog open; Max 8 then passes and the
        // dialog closes.
        host.WaitForAssertion(() => Assert.Contains("Max must be greater than Min", host.Find(".blazored-modal").TextContent), Wait);
        host.Find(".blazored-modal #Max").Change("8");
        host.Find(".blazored-modal form").Submit();
        host.WaitForAssertion(() => Assert.Empty(host.FindAll(".blazored-modal")), Wait);
    }

    [Fact]
    public async Task TimeZoneSelectConvertsEveryDateShown()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var host = OpenReportPage(app);
        CreateReport(host, "Days3");
        // Before the zone changes, times are shown in the practice zone: the setting change at
        // 17:00 and the hour 40 alarm at 03:00 on 3 Mar.
        Assert.Contains("02 Mar 2025 17:00:00", Text(host, "settings setting"));
        Assert.Contains("03 Mar 2025 03:00:00", Text(host, "alarm-items"));

        // Tokyo is UTC+9, two hours behind Sydney's UTC+11 in early March, so every shown time
        // should move back two hours.
        Pick(host, "report-configuration", "Asia/Tokyo");

        // The window is the same instants in UTC; only its display moves from 10:00 to 08:00 AM.
        host.WaitForAssertion(() => Assert.Contains("08:00 AM 28 Feb 2025 to 08:00 AM 3 Mar 2025", Text(host, "report-configuration")), Wait);
        Assert.Contains("02 Mar 2025 15:00:00", Text(host, "settings setting"));
        Assert.Contains("03 Mar 2025 01:00:00", Text(host, "alarm-items"));
        // Confirms the Sydney time is replaced rather than shown next to the Tokyo one.
        Assert.DoesNotContain("03 Mar 2025 03:00:00", Text(host, "alarm-items"));
    }

    [Fact]
    public async Task ExportDownloadsOnePdfPerTimeframe()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var downloads = new List<(string Name, string Start)>();
        // Intercepts the JS module's downloadFile call. The matcher records each call's file name
        // and the first bytes of its streamed content, then returns true so every call is
        // accepted.
        app.Ui.JSInterop.SetupModule(BreezerJs.ModulePath).SetupVoid("downloadFile", call =>
        {
            // The third argument is the stream reference that carries the file content.
            var stream = ((Microsoft.JSInterop.DotNetStreamReference)call.Arguments[2]!).Stream;
            var head = new byte[4];
            // ReadExactly throws if fewer than four bytes arrive, so an empty or short file fails
            // the test instead of recording a partial header.
            stream.ReadExactly(head);
            downloads.Add(((string)call.Arguments[0]!, System.Text.Encoding.ASCII.GetString(head)));
            return true;
        }).SetVoidResult();
        var host = OpenReportPage(app);
        // Week1 back from 3 Mar 10:00 in Sydney starts at 24 Feb 10:00, which the first file name
        // carries.
        CreateReport(host, "Week1");

        host.FindAll("button").Single(b => b.TextContent.Contains("Export to PDF")).Click();
        host.WaitForElement(".blazored-modal clinical-report-export-modal form", Wait);
        // The export dialog starts with one timeframe; adding another renders a second duration
        // editor at index 1, which is set to Days3 next.
        host.FindAll(".blazored-modal button").Single(b => b.TextContent.Contains("Add another timeframe")).Click();
        host.WaitForAssertion(() => host.FindAll(".blazored-modal editor-for-report-duration select")[1].Change("Days3"), Wait);
        host.Find(".blazored-modal form").Submit();

        // One download per timeframe, in the dialog's order. Each name carries the patient and the
        // start and end as yyyyMMdd-HHmm in the report zone, and each file begins with the PDF
        // signature.
        host.WaitForAssertion(() => Assert.Equal(2, downloads.Count), Wait);
        Assert.Equal(("Report_P-42_20250224-1000_20250303-1000.pdf", "%PDF"), downloads[0]);
        Assert.Equal(("Report_P-42_20250228-1000_20250303-1000.pdf", "%PDF"), downloads[1]);
    }
}
