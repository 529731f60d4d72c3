/*
 * Checks the rules beneath the report jobs at several levels. Through the rendered page it covers
 * the create dialog's validation and its end time in different zones. Through the mapper it covers
 * turning edit models into create and export models with their UTC windows. It also tests the
 * report web service's figures and filtering for the seeded data, the alarm dropdown's grouping on
 * its own, and the dialog's error path. SeedReport, OpenReportPage, Pick, Text and Wait come from
 * ReportJobTests through the static import. Expected times rest on Sydney's offsets: UTC+11 until
 * daylight saving ends on 6 Apr 2025 and UTC+10 after, which is why some cases straddle that date.
 */
using System.Text.RegularExpressions;
using Breezer.Mapping;
using Bunit;
using DataViewerApi;
using Microsoft.Extensions.DependencyInjection;
using NodaTime;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components.Alarm;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using static SyriTec.DataViewer.Tests.ReportJobTests;

namespace SyriTec.DataViewer.Tests;

/// <summary>The rules the report jobs rest on: the create dialog's checks and timeframe, the mappings, the figures, alarm grouping, errors.</summary>
public class ReportRuleTests
{
    /// <summary>
    /// Taken from the tz database that NodaTime ships, so the offsets and the April daylight-saving
    /// change are the real ones for 2025.
    /// </summary>
    private static readonly DateTimeZone Sydney = DateTimeZoneProviders.Tzdb["Australia/Sydney"];

    /// <summary>
    /// Modal text with whitespace runs collapsed but not trimmed, for finding validation and error
    /// messages anywhere in the dialog.
    /// </summary>
    private static string Modal(Bunit.IRenderedComponent<Web.UI.Components.BreezerOverrides.SyritecCascadingBlazoredModal> host) =>
        Regex.Replace(host.Find(".blazored-modal").TextContent, @"\s+", " ");

    /// <summary>The create dialog's end: its date and time inputs.</summary>
    private static string End(Bunit.IRenderedComponent<Web.UI.Components.BreezerOverrides.SyritecCascadingBlazoredModal> host) =>
        host.Find(".blazored-modal input[type=date]").GetAttribute("value") + " " + host.Find(".blazored-modal input[type=time]").GetAttribute("value");

    [Fact]
    public async Task CreateDialogNeedsAPatientWithAControllerOrAControllerAndAnEndAfterItsFirstData()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var host = OpenReportPage(app);

        // Submitting with nothing chosen shows the first message; each later step satisfies one
        // rule and shows the next.
        host.Find(".blazored-modal form").Submit();
        host.WaitForAssertion(() => Assert.Contains("Patient must be selected.", Modal(host)), Wait);
        Pick(host, ".blazored-modal", "P-07");
        host.Find(".blazored-modal form").Submit();
        host.WaitForAssertion(() => Assert.Contains("Patient must have a controller.", Modal(host)), Wait);

        // Switching the toggle makes the dialog ask for a controller instead of a patient.
        host.Find(".blazored-modal option-toggle input").Change(true);
        host.Find(".blazored-modal form").Submit();
        host.WaitForAssertion(() => Assert.Contains("Controller must be selected.", Modal(host)), Wait);
        // Picking C-1001 loads its data range and moves the end date to the day of its last data.
        Pick(host, ".blazored-modal", "C-1001");
        host.WaitForAssertion(() => Assert.Equal("2025-03-03", host.Find(".blazored-modal input[type=date]").GetAttribute("value")), Wait);
        // The dialog renders once more when the controller's zones have loaded: each step is made again on a re-rendered dialog.
        host.WaitForAssertion(() => host.FindAll(".blazored-modal editor-for-enum button").Single(b => b.TextContent == "Maximum Available").Click(), Wait);
        // Maximum Available with an end on 27 Feb puts the whole window before any stored data.
        host.WaitForAssertion(() => host.Find(".blazored-modal input[type=date]").Change("2025-02-27"), Wait);
        host.WaitForAssertion(() => host.Find(".blazored-modal form").Submit(), Wait);
        // The first data is 1 Mar 00:00 UTC, 11:00 in the practice's zone.
        host.WaitForAssertion(() => Assert.Matches("No controller data exists before 0?3/0?1/2025 11:00", Modal(host)), Wait);
        // The refusal keeps the report from rendering at all.
        Assert.Empty(host.FindAll("clinical-report"));
    }

    [Fact]
    public async Task LatestTimeframeEndsAtTheControllersLastDataInTheChosenZone()
    {
        await using var app = await TestApp.Start();
        SeedReport(app);
        var host = OpenReportPage(app);

        Pick(host, ".blazored-modal", "P-42");
        // The last data is 2 Mar 23:00 UTC; the practice zone (Sydney) is taken over from the controller.
        host.WaitForAssertion(() => Assert.Equal("2025-03-03 10:00", End(host)), Wait);
        // The selector shows the zone taken from the practice, not one chosen by the user.
        Assert.Contains("Australia/Sydney", Text(host, ".blazored-modal .time-zone-selector"));
        // Changing the duration keeps the end where it is and moves only the start.
        host.Find(".blazored-modal editor-for-report-duration select").Change("Week1");
        Assert.Equal("2025-03-03 10:00", End(host));

        // Switching the dialog to UTC shows the same instant of last data as 2 Mar 23:00.
        Pick(host, ".blazored-modal .time-zone-selector", "UTC");
        host.WaitForAssertion(() => Assert.Equal("2025-03-02 23:00", End(host)), Wait);
        host.Find(".blazored-modal form").Submit();
        // Week1 back from 2 Mar 23:00 UTC starts at 23 Feb 23:00, and the header keeps showing
        // times in UTC.
        host.WaitForAssertion(() => Assert.Contains("11:00 PM 23 Feb 2025 to 11:00 PM 2 Mar 2025", Text(host, "report-configuration")), Wait);
    }

    [Fact]
    public async Task ZoneWestOfUtcShiftsTheCreateDialogAndTheReport()
    {
        await using var app = await TestApp.Start();
        var seeded = SeedReport(app);
        // Moving the practice to Chicago puts the zone west of UTC, where the last data falls on 2
        // Mar locally rather than 3 Mar.
        app.Seed(s => s.Practices.Find(seeded.Practice)!.TimeZoneId = "America/Chicago");
        var host = OpenReportPage(app);

        Pick(host, ".blazored-modal", "P-42");
        // The last data is 2 Mar 23:00 UTC, 17:00 in Chicago (UTC-6).
        host.WaitForAssertion(() => Assert.Equal("2025-03-02 17:00", End(host)), Wait);
        Assert.Contains("America/Chicago", Text(host, ".blazored-modal .time-zone-selector"));
        host.Find(".blazored-modal form").Submit();
        // Day1 back from 17:00 on 2 Mar starts at 17:00 on 1 Mar.
        host.WaitForAssertion(() => Assert.Contains("05:00 PM 1 Mar 2025 to 05:00 PM 2 Mar 2025", Text(host, "report-configuration")), Wait);

        // New York is one hour ahead of Chicago in early March, so both ends of the same UTC
        // window show an hour later.
        Pick(host, "report-configuration", "America/New_York");
        host.WaitForAssertion(() => Assert.Contains("06:00 PM 1 Mar 2025 to 06:00 PM 2 Mar 2025", Text(host, "report-configuration")), Wait);
        // The zone change must not produce a range message anywhere in the markup.
        Assert.DoesNotContain("out of range", host.Markup);
    }

    /// <summary>
    /// Each row gives usePatient, editStart, the local time typed into both StartAt and EndAt, then
    /// the expected UTC start and end.
    /// </summary>
    public static TheoryData<bool, bool, DateTime, DateTime, DateTime> CreateCases => new()
    {
        // Patient, end edited: 3 Mar 10:00 in Sydney (UTC+11) is 2 Mar 23:00 UTC; the start is a day before.
        { true, false, new DateTime(2025, 3, 3, 10, 0, 0), new DateTime(2025, 3, 1, 23, 0, 0), new DateTime(2025, 3, 2, 23, 0, 0) },
        // Controller, start edited: the end is the start plus the duration.
        { false, true, new DateTime(2025, 3, 1, 10, 0, 0), new DateTime(2025, 2, 28, 23, 0, 0), new DateTime(2025, 3, 1, 23, 0, 0) },
        // Across the end of daylight saving (6 Apr): 12:00 at UTC+10 less 24 hours is 13:00 the day before at UTC+11.
        { true, false, new DateTime(2025, 4, 6, 12, 0, 0), new DateTime(2025, 4, 5, 2, 0, 0), new DateTime(2025, 4, 6, 2, 0, 0) },
    };

    [Theory]
    [MemberData(nameof(CreateCases))]
    public async Task CreateModelSendsOneIdAndTheWindowInUtc(bool usePatient, bool editStart, DateTime local, DateTime startUtc, DateTime endUtc)
    {
        await using var app = await TestApp.Start();
        // Fresh ids that are not stored anywhere, since only the mapper runs here.
        var (patient, controller) = (Guid.NewGuid(), Guid.NewGuid());
        // Both a patient and a controller are set, so UsePatient alone decides which id is sent.
        var model = new ClinicalReportEditModel
        {
            Patient = new PatientSummaryModel { Id = patient }, Controller = new ControllerModel { Id = controller }, UsePatient = usePatient,
            Timeframe = new ReportTimeframeEditModel { StartAt = local, EndAt = local, EditStartTime = editStart, ReportDuration = ReportDuration.Day1 },
            ReportTimeZoneState = new ReportTimeZoneState { PracticeTimeZone = Sydney },
        };

        // The mapper reads the typed time as a Sydney time. With EditStartTime set it is the
        // start; otherwise it is the end. The other bound comes from the duration.
        var created = await app.Ui.Services.GetRequiredService<BreezerMapper>().Map<ClinicalReportEditModel, ClinicalReportCreateModel>(model);

        Assert.Equal(usePatient ? patient : null, created.PatientId);
        Assert.Equal(usePatient ? null : controller, created.ControllerId);
        // In every case the UTC window is exactly 24 hours, even across the daylight-saving
        // change, so Day1 counts elapsed time rather than calendar days.
        Assert.Equal((startUtc, endUtc), (created.StartAt, created.EndAt));
    }

    [Fact]
    public async Task ExportModelStartsOneTimeframeAtTheReportsStartInTheReportZone()
    {
        await using var app = await TestApp.Start();
        var mapper = app.Ui.Services.GetRequiredService<BreezerMapper>();
        var controller = new ControllerModel { Id = Guid.NewGuid() };
        var plot = new DataPlotModel { Id = Guid.NewGuid() };
        // Only the end and duration are given; the export edit model has to work out the start
        // from them.
        var report = new ClinicalReportEditModel
        {
            Controller = controller, UsePatient = false,
            Timeframe = new ReportTimeframeEditModel { EndAt = new DateTime(2025, 4, 6, 12, 0, 0), ReportDuration = ReportDuration.Days3 },
            ReportTimeZoneState = new ReportTimeZoneState { PracticeTimeZone = Sydney },
        };

        var edit = await mapper.Map<ClinicalReportEditModel, ClinicalReportExportEditModel>(report);
        // The report's window becomes a single timeframe, held as a start with EditStartTime set.
        var timeframe = Assert.Single(edit.Timeframes);
        // 6 Apr 12:00 (UTC+10) less 72 hours is 3 Apr 13:00 (UTC+11).
        Assert.Equal((new DateTime(2025, 4, 3, 13, 0, 0), true, ReportDuration.Days3), (timeframe.StartAt, timeframe.EditStartTime, timeframe.ReportDuration));
        Assert.Equal((null, controller), (edit.Patient, edit.Controller));
        // No plots are carried over, so the test adds one before the second mapping.
        Assert.Empty(edit.Plots);

        edit.Plots.Add(plot);
        edit.ReportType = ReportType.Advanced;
        // The create model carries ids instead of models, plus the id of the report's practice
        // zone.
        var created = await mapper.Map<ClinicalReportExportEditModel, ClinicalReportExportCreateModel>(edit);
        Assert.Equal((null, controller.Id, "Australia/Sydney", ReportType.Advanced), (created.PatientId, created.ControllerId, created.TimeZoneId, created.ReportType));
        Assert.Equal([plot.Id], created.PlotIds);
    }

    [Fact]
    public async Task ReportFiguresComeFromTheStoredDataInTheWindow()
    {
        await using var app = await TestApp.Start();
        var ids = SeedReport(app);
        app.Seed(s =>
        {
            // Display precision 1 overrides the series' 2 places, so 4.375 shows as 4.4 and 4.75
            // as 4.8.
            s.ReportParameters.Single().DisplayPrecision = 1;
            // A setting with no source series and only a default value.
            var none = s.SettingMappings.Add(new SettingMappingRow { SettingName = "VOL", DisplayName = "Volume", DefaultValue = "3" });
            return s.ReportSettings.Add(new ReportSettingRow { SettingId = none.Id, DisplayOrder = 2 });
        });
        var reports = app.Ui.Services.GetRequiredService<IClinicalReportWebService>();

        // Hours 5 to 40, both ends included: 36 values averaging 4.375.
        var data = await reports.GetData(new ClinicalReportCreateModel { ControllerId = ids.Controller, StartAt = DataStart.AddHours(5), EndAt = DataStart.AddHours(40) });

        var flow = Assert.Single(data.Parameters);
        Assert.Equal((ids.Flow, "Flow", "L/min", 1), (flow.SeriesId, flow.Name, flow.Units, flow.Precision));
        Assert.Equal((4.4m, 4.0m, 4.8m), (flow.Mean, flow.Min, flow.Max));
        // The change at hour 30 is inside the window, so the current value, the previous value and
        // the change time all come through.
        Assert.Equal(("2700", "2600", DataStart.AddHours(30)), (data.Settings[0].Value, data.Settings[0].PreviousValue, data.Settings[0].LastChange));
        // The unsourced setting reports its default with no previous value or change time, N/A
        // units, and false for IncludeInSummary, which was never set.
        Assert.Equal(("3", null, null, "N/A", false), (data.Settings[1].Value, data.Settings[1].PreviousValue, data.Settings[1].LastChange, data.Settings[1].Units, data.Settings[1].IncludeInSummary));
        // Hours 5 and 20 count twice for Low Flow and hour 40 once for Power High; the unmapped
        // code at hour 41 is left out.
        Assert.Equal(["Low Flow 2", "Power High 1"], data.Alarms.Select(a => $"{a.Alarm.Name} {a.Occurances.Count}"));
        Assert.Equal(["Flow plot", "Speed plot"], data.Plots.Select(p => p.Plot.Name));
        // Asking by controller id alone still returns the patient linked to it.
        Assert.Equal(("P-42", "C-1001"), (data.PatientData.Identifier, data.PatientData.ControllerSerialNumber));

        // Before the setting's change the previous value and its time are unknown; an empty window has no figures.
        var early = await reports.GetData(new ClinicalReportCreateModel { PatientId = ids.Patient, StartAt = DataStart.AddDays(-2), EndAt = DataStart.AddHours(-1) });
        // The window ends an hour before the first data, so Mean, Min and Max are all null.
        Assert.Equal((null, null, null), (early.Parameters[0].Mean, early.Parameters[0].Min, early.Parameters[0].Max));
        // Configured alarms are still listed when they have no occurrences.
        Assert.Equal(["Low Flow 0", "Power High 0"], early.Alarms.Select(a => $"{a.Alarm.Name} {a.Occurances.Count}"));
        // Up to hour 29 the setting has not changed, so only the current value 2600 is known.
        var beforeChange = await reports.GetData(new ClinicalReportCreateModel { PatientId = ids.Patient, StartAt = DataStart, EndAt = DataStart.AddHours(29) });
        Assert.Equal(("2600", null, null), (beforeChange.Settings[0].Value, beforeChange.Settings[0].PreviousValue, beforeChange.Settings[0].LastChange));
    }

    [Fact]
    public async Task PracticeUsersGetNoSyritecOnlyReportItems()
    {
        const string email = "dr@harbour.test";
        // The app signs in as the practice user that is added to the seeded practice below.
        await using var app = await TestApp.Start(email);
        var ids = SeedReport(app);
        app.Seed(s =>
        {
            s.Users.Add(new UserRow { Email = email, PracticeId = ids.Practice, Active = true });
            // One plot, one alarm and the only setting are flagged for internal users only; the
            // practice user must get none of them.
            s.ReportPlots.Single(p => p.Name == "Speed plot").IsSyritecOnly = true;
            s.ReportAlarms.First(a => s.AlarmMappings.Find(a.AlarmId)!.GenericName == "Power High").SyritecOnly = true;
            return s.ReportSettings.Single().SyritecOnly = true;
        });

        var data = await app.Ui.Services.GetRequiredService<IClinicalReportWebService>()
            .GetData(new ClinicalReportCreateModel { PatientId = ids.Patient, StartAt = DataStart, EndAt = DataStart.AddDays(2) });

        Assert.Equal(["Flow plot"], data.Plots.Select(p => p.Plot.Name));
        Assert.Equal(["Low Flow"], data.Alarms.Select(a => a.Alarm.Name));
        Assert.Empty(data.Settings);
        // The one parameter carries no such flag and is still returned.
        Assert.Single(data.Parameters);
    }

    [Fact]
    public async Task AlarmSummaryGroupsOccurrencesByPriorityInPriorityOrder()
    {
        await using var app = await TestApp.Start();
        AlarmModel Alarm(string name, AlarmPriority priority) => new() { Name = name, Priority = priority };
        // Builds occurrence lists of any length, since the summary counts them.
        List<DateTime> Times(int count) => Enumerable.Range(0, count).Select(h => DataStart.AddHours(h)).ToList();
        var alarms = new List<ClinicalReportAlarmModel>
        {
            new() { Alarm = Alarm("Pump Stop", AlarmPriority.Internal), Occurances = Times(1) },
            new() { Alarm = Alarm("Low Flow", AlarmPriority.Critical), Occurances = Times(2) },
            new() { Alarm = Alarm("Power High", AlarmPriority.Warning), Occurances = Times(0) },
            new() { Alarm = Alarm("Suction", AlarmPriority.Critical), Occurances = Times(3) },
        };

        // The dropdown is rendered alone inside the cascading zone state component, with no report
        // page around it.
        var view = app.Ui.Render<CascadingReportTimeZoneState>(p => p.AddChildContent<AlarmDropdown>(a => a.Add(x => x.Alarms, alarms)));

        view.WaitForElement("alarm-dropdown", Wait);
        string Group(AngleSharp.Dom.IElement e) => Regex.Replace(e.TextContent, @"\s+", "");
        // Critical sums 2 + 3 = 5, Warning keeps its zero-count group, and Internal has 1; groups
        // follow priority order, not the list's order.
        Assert.Equal(["Critical5", "Warning0", "Internal1"], view.FindAll("alarm-dropdown > .priority").Select(p => Group(p.QuerySelector("alarm-group")!)));
        // Within Critical, alarms keep their input order with their own counts; stripping
        // whitespace turns Low Flow into LowFlow.
        Assert.Equal(["LowFlow2", "Suction3"], view.FindAll("alarm-dropdown > .priority")[0].QuerySelectorAll(".alarm alarm-group").Select(Group));
    }

    [Fact]
    public async Task ReportFailureShowsTheErrorInTheDialogAndLogsIt()
    {
        await using var app = await TestApp.Start();
        var ids = SeedReport(app);
        var host = OpenReportPage(app);
        Pick(host, ".blazored-modal", "P-42");
        host.WaitForAssertion(() => Assert.Equal("2025-03-03", host.Find(".blazored-modal input[type=date]").GetAttribute("value")), Wait);
        // Removing the controller after the dialog loaded its range lets the submit pass the
        // dialog's checks but fail when the report is built.
        app.Seed(s => s.Patients.Find(ids.Patient)!.ControllerId = null);

        host.Find(".blazored-modal form").Submit();

        host.WaitForAssertion(() => Assert.Matches(@"Error loading report\.\.\. ?Check the exception logs", Modal(host)), Wait);
        // The failure is written to the exception log with the patient's identifier in the
        // message.
        Assert.Contains("Patient P-42 has no controller.", app.Seed(s => s.ExceptionLogs.Single().Message));
        // The Edit Report button leads from the error back to the create dialog.
        host.FindAll(".blazored-modal button").Single(b => b.TextContent == "Edit Report").Click();
        host.WaitForElement(".blazored-modal clinical-report-create-modal form", Wait);
    }
}
