/*
 * Exercises the practice, patient and controller-allocation pages as a signed-in user would. Each
 * test starts a TestApp and seeds rows with Seed, then renders a page, inside the modal host via
 * Page when dialogs are needed. It drives the page with the shared Click, Change and Pick helpers
 * and reads the store back through Seed to check what was saved. The helpers act inside
 * WaitForAssertion because pages re-render as data arrives, which can replace an element between
 * finding and using it. One theory calls the conflict-message provider directly, without a page.
 */
using AngleSharp.Dom;
using Bunit;
using DataViewerApi;
using SyriTec.DataViewer.Web.Shared.Models.Allocation;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Tests;

/// <summary>Practices, patients and controller allocation, as a signed-in user works them.</summary>
public class PracticePatientJobTests
{
    /// <summary>
    /// Upper bound for each retried find, click or assertion.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task PracticeListSearchesAndDeletesAfterConfirmingButNotAPracticeInUse()
    {
        await using var app = await TestApp.Start();
        // Bay Clinic has only a user, while Busy Clinic has a patient. The expectation is that the
        // first can be deleted together with its users and the second cannot be deleted at all.
        var (unused, inUse) = app.Seed(s =>
        {
            var a = s.Practices.Add(new PracticeRow { Name = "Bay Clinic" });
            var b = s.Practices.Add(new PracticeRow { Name = "Busy Clinic" });
            s.Users.Add(new UserRow { Email = "u@bay.example", PracticeId = a.Id });
            s.Patients.Add(new PatientRow { Identifier = "P1", PracticeId = b.Id });
            return (a, b);
        });
        var page = Page<AutoPracticeListPage>(app);
        // The in-use state arrives after the rows render, so the check waits until Busy Clinic's
        // Delete button is disabled.
        page.WaitForAssertion(() => Assert.True(Row(page, "Busy Clinic").QuerySelector("button[aria-label=Delete]")!.HasAttribute("disabled")), Wait);
        Assert.Equal("Practice is in use", Row(page, "Busy Clinic").QuerySelector("button[aria-label=Delete]")!.GetAttribute("title"));

        // The filter applies on form submit, not per keystroke. Lower-case "bay" is expected to
        // match "Bay Clinic" but not "Busy Clinic".
        page.Find("list-filter input").Input("bay");
        page.Find("list-filter form").Submit();
        page.WaitForAssertion(() => Assert.Single(page.FindAll("list-item")), Wait);
        // Deleting only opens a confirmation dialog, and nothing is removed until its confirm
        // button is clicked.
        Click(page, "list-item button[aria-label=Delete]");
        page.WaitForAssertion(() => Assert.Contains("This action will delete any associated Practice Users.", page.Find("[role=dialog]").TextContent), Wait);
        Click(page, "[role=dialog] button.confirm");

        // Seed also serves for reads. Find returning null means the practice row is gone.
        page.WaitForAssertion(() => Assert.Null(app.Seed(s => s.Practices.Find(unused.Id))), Wait);
        // The practice's users are expected to go with it.
        Assert.DoesNotContain(app.Seed(s => s.Users.ToList()), u => u.PracticeId == unused.Id);
        Assert.NotNull(app.Seed(s => s.Practices.Find(inUse.Id)));
    }

    [Fact]
    public async Task PracticeListPagesAndOrdersByName()
    {
        await using var app = await TestApp.Start();
        // i from 1 to 23 gives names "Clinic 23" down to "Clinic 01". They are inserted in
        // reverse, so ascending order on screen must come from sorting.
        app.Seed(s => Enumerable.Range(1, 23).Select(i => s.Practices.Add(new PracticeRow { Name = $"Clinic {24 - i:00}" })).ToList());
        var page = app.Ui.Render<AutoPracticeListPage>();
        page.WaitForAssertion(() => Assert.Equal("23 items", page.Find("list-count").TextContent), Wait);

        // Page one starts at Clinic 01.
        Assert.Equal("Clinic 01", page.FindAll("list-item")[0].QuerySelector("summary-for")!.TextContent);
        // With 23 items, page 2 holding only Clinic 21 to 23 shows 20 rows per page.
        Click(page, "list-paginator button[aria-label='2']");
        page.WaitForAssertion(() => Assert.Equal(["Clinic 21", "Clinic 22", "Clinic 23"], Names(page)), Wait);
        // The option value pairs the sort field and direction with a '|'. The first row then being
        // Clinic 23, not Clinic 03, shows that changing the order returns to page one.
        Change(page, "list-order-select select", "Name|Descending");
        page.WaitForAssertion(() => Assert.Equal("Clinic 23", Names(page)[0]), Wait);
    }

    [Fact]
    public async Task PracticeIsCreatedWithItsTimeZoneAndNeedsAName()
    {
        await using var app = await TestApp.Start();
        var page = Page<AutoPracticeListPage>(app);
        Click(page, "list-actions button");
        var dialog = page.WaitForElement("[role=dialog] form");

        // Submitting an empty form must show the required-name message and store nothing.
        Click(page, "[role=dialog] button[type=submit]");
        page.WaitForAssertion(() => Assert.Contains("The Name field is required.", page.Find("[role=dialog]").TextContent), Wait);
        Assert.Empty(app.Seed(s => s.Practices.ToList()));

        Change(page, "[role=dialog] input[type=text]", "Harbour Clinic");
        // The time-zone picker is searched, and the first option whose text starts with the zone
        // id is taken, since the option text may carry more after it.
        Click(page, "[role=dialog] .select-toggle");
        page.Find("select-options input").Input("Sydney");
        page.WaitForAssertion(() => page.FindAll("select-option").First(o => o.TextContent.StartsWith("Australia/Sydney")).Click(), Wait);
        Click(page, "[role=dialog] button[type=submit]");

        page.WaitForAssertion(() => Assert.Contains("Harbour Clinic", Names(page)), Wait);
        var saved = app.Seed(s => s.Practices.Single());
        // Both the name and the chosen zone id are saved.
        Assert.Equal(("Harbour Clinic", "Australia/Sydney"), (saved.Name, saved.TimeZoneId));
    }

    [Fact]
    public async Task PracticeIsRenamedFromItsRow()
    {
        await using var app = await TestApp.Start();
        var practice = app.Seed(s => s.Practices.Add(new PracticeRow { Name = "Old Name", TimeZoneId = "Europe/London" }));
        var page = Page<AutoPracticeListPage>(app);
        Click(page, "list-item button[aria-label=Update]");
        // The update dialog must be prefilled with the current name before it is changed.
        page.WaitForAssertion(() => Assert.Equal("Old Name", page.Find("[role=dialog] input[type=text]").GetAttribute("value")), Wait);

        Change(page, "[role=dialog] input[type=text]", "New Name");
        Click(page, "[role=dialog] button[type=submit]");

        page.WaitForAssertion(() => Assert.Equal("New Name", app.Seed(s => s.Practices.Get(practice.Id, "").Name)), Wait);
        // The time zone is not touched by a rename.
        Assert.Equal("Europe/London", app.Seed(s => s.Practices.Get(practice.Id, "").TimeZoneId));
    }

    [Fact]
    public async Task PracticeDisplayShowsItsOwnUsers()
    {
        await using var app = await TestApp.Start();
        var practice = app.Seed(s =>
        {
            // A second practice with its own user checks that the display page lists only the
            // shown practice's users.
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var other = s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            s.Users.Add(new UserRow { Email = "pat@harbour.example", FirstName = "Pat", LastName = "Partner", PracticeId = p.Id });
            s.Users.Add(new UserRow { Email = "hal@hill.example", FirstName = "Hal", LastName = "Hill", PracticeId = other.Id });
            return p;
        });
        // The display page takes the practice id as a component parameter.
        var page = app.Ui.Render<AutoPracticeDisplayPage>(p => p.Add(x => x.Id, practice.Id));

        page.WaitForAssertion(() => Assert.Contains("pat@harbour.example", page.Markup), Wait);
        Assert.Equal("Harbour Clinic", page.Find("h1").TextContent);
        Assert.DoesNotContain("hal@hill.example", page.Markup);
        // Subset allows other buttons, but Edit and Invite must both be present.
        page.WaitForAssertion(() => Assert.Subset(page.FindAll("button").Select(b => b.TextContent.Trim()).ToHashSet(), new HashSet<string> { "Edit", "Invite" }), Wait);
    }

    [Fact]
    public async Task PatientListShowsPracticeAndController()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-77" });
            s.Allocate(c.Id, p.Id);
            return s.Patients.Add(new PatientRow { Identifier = "P-1", PracticeId = p.Id, ControllerId = c.Id });
        });
        var page = app.Ui.Render<AutoPatientListPage>();

        page.WaitForAssertion(() => Assert.Single(page.FindAll("list-item")), Wait);
        // Cells appear in column order Identifier, Practice, Controller, and show names and
        // serials rather than ids.
        Assert.Equal(["P-1", "Harbour Clinic", "C-77"], page.FindAll("list-item item-property-container").Select(e => e.TextContent.Trim()));
        Assert.Equal(["Identifier", "Practice", "Controller"], page.FindAll("list-items-grid-header-property").Select(e => e.TextContent.Trim()));
    }

    [Fact]
    public async Task PatientCreatedWithAnAllocatedControllerAfterTheConflictIsConfirmed()
    {
        await using var app = await TestApp.Start();
        // C-1 is allocated to Hill Surgery and held by patient X-9. The new patient goes to
        // Harbour Clinic, which has a time zone.
        var (controller, holder, newPractice) = app.Seed(s =>
        {
            var old = s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Australia/Sydney" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-1" });
            s.Allocate(c.Id, old.Id);
            return (c, s.Patients.Add(new PatientRow { Identifier = "X-9", PracticeId = old.Id, ControllerId = c.Id }), p);
        });
        var page = Page<AutoPatientListPage>(app);
        Click(page, "list-actions button");
        Change(page, "[role=dialog] input[type=text]", "P-100");
        Pick(page, "editor-for-practice-select .select-toggle", "Harbour Clinic");
        // The implant-date input stays disabled until a practice with a time zone is chosen.
        // Typing into it earlier would be lost.
        page.WaitForAssertion(() => Assert.False(page.Find("[role=dialog] input[type=date]").HasAttribute("disabled")), Wait);
        Pick(page, "editor-for-entity .select-toggle", "C-1");
        Change(page, "[role=dialog] input[type=date]", "2024-03-05");
        Click(page, "[role=dialog] button[type=submit]");

        // The text must match the provider's output character for character, including the two
        // spaces after "to". It names both the patient and the practice that lose the controller.
        page.WaitForAssertion(() => Assert.Contains(
            "The controller C-1 is currently assigned to  patient X-9 and practice 'Hill Surgery'. Completing this action will cause them to lose access.",
            page.Markup), Wait);
        Click(page, "message-box button.confirm");

        page.WaitForAssertion(() => Assert.Contains("P-100", Names(page)), Wait);
        var created = app.Seed(s => s.Patients.Single(p => p.Identifier == "P-100"));
        // The new patient holds the practice, the controller and the entered date.
        Assert.Equal((newPractice.Id, controller.Id, new DateTime(2024, 3, 5)), (created.PracticeId, created.ControllerId, created.ImplantDate));
        // The previous holder loses the controller, and the allocation moves to the new patient's
        // practice.
        Assert.Null(app.Seed(s => s.Patients.Get(holder.Id, "").ControllerId));
        Assert.Equal(newPractice.Id, app.Seed(s => s.PracticeOfController(controller.Id)));
    }

    [Fact]
    public async Task DecliningTheConflictSavesNothing()
    {
        await using var app = await TestApp.Start();
        // C-1 is allocated to Hill Surgery with no patient holding it, so the message names only
        // the practice.
        app.Seed(s =>
        {
            var old = s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-1" });
            s.Allocate(c.Id, old.Id);
            return c;
        });
        var page = Page<AutoPatientListPage>(app);
        Click(page, "list-actions button");
        Change(page, "[role=dialog] input[type=text]", "P-100");
        Pick(page, "editor-for-practice-select .select-toggle", "Harbour Clinic");
        Pick(page, "editor-for-entity .select-toggle", "C-1");
        Click(page, "[role=dialog] button[type=submit]");
        page.WaitForAssertion(() => Assert.Contains("is currently assigned to  practice 'Hill Surgery'.", page.Markup), Wait);

        Click(page, "message-box button.cancel");

        // Waits for the confirmation to close before checking the store, so the check does not run
        // while the dialog is still open.
        page.WaitForAssertion(() => Assert.DoesNotContain("Are you sure?", page.Markup), Wait);
        Assert.Empty(app.Seed(s => s.Patients.ToList()));
    }

    /// <summary>
    /// Only three cases: a conflict naming both the patient and the practice, only the patient, or
    /// only the practice. The "and" clause appears only when both are set.
    /// </summary>
    [Theory]
    [InlineData(true, true, "The controller S-1 is currently assigned to  patient X and practice 'Hill'. Completing this action will cause them to lose access.")]
    [InlineData(true, false, "The controller S-1 is currently assigned to  patient X. Completing this action will cause them to lose access.")]
    [InlineData(false, true, "The controller S-1 is currently assigned to  practice 'Hill'. Completing this action will cause them to lose access.")]
    public void ConflictMessageNamesWhoLosesAccess(bool patient, bool practice, string expected)
    {
        var conflict = new ControllerAllocationConflictResultModel
        {
            HasConflict = true,
            ExistingPatient = patient ? new PatientSummaryModel { Identifier = "X" } : null,
            ExistingPractice = practice ? new PracticeSummaryModel { Name = "Hill" } : null,
        };

        // Calls the provider directly with just a serial, since the message needs no page or
        // store.
        Assert.Equal(expected, new ControllerAllocationConflictMessageProvider().GetConflictMessage(new ControllerModel { SerialNumber = "S-1" }, conflict));
    }

    [Fact]
    public async Task PatientEditSavesTheChangedIdentifier()
    {
        await using var app = await TestApp.Start();
        // The patient starts in a practice with a time zone and an implant date. Hill Surgery has
        // no time zone.
        var patient = app.Seed(s =>
        {
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Europe/London" });
            s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            return s.Patients.Add(new PatientRow { Identifier = "P-1", PracticeId = p.Id, ImplantDate = new DateTime(2024, 3, 5) });
        });
        var page = Page<AutoPatientListPage>(app);
        Click(page, "list-item button[aria-label=Update]");
        // The date input holds its value as yyyy-MM-dd.
        page.WaitForAssertion(() => Assert.Equal("2024-03-05", page.Find("[role=dialog] input[type=date]").GetAttribute("value")), Wait);

        Change(page, "[role=dialog] input[type=text]", "P-1A");
        // A practice without a time zone: once the date's removal is confirmed, the form shows it gone.
        Pick(page, "editor-for-practice-select .select-toggle", "Hill Surgery");
        // Moving to a practice without a time zone asks to confirm removing the implant date.
        Click(page, "message-box button.confirm");
        page.WaitForAssertion(() => Assert.Contains("Assigned Practice must have a Time Zone", page.Find("[role=dialog]").TextContent), Wait);
        Click(page, "[role=dialog] button[type=submit]");

        page.WaitForAssertion(() => Assert.Equal("P-1A", app.Seed(s => s.Patients.Get(patient.Id, "").Identifier)), Wait);
        // Saving stores the new identifier and clears the implant date.
        Assert.Null(app.Seed(s => s.Patients.Get(patient.Id, "").ImplantDate));
    }

    [Theory]
    [InlineData(true, "05 Mar 2024")]
    [InlineData(false, "Unassigned")]
    public async Task PatientDisplayShowsPracticeControllerAndImplantDate(bool implanted, string shown)
    {
        await using var app = await TestApp.Start();
        var patient = app.Seed(s =>
        {
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "Australia/Sydney" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-5" });
            s.Allocate(c.Id, p.Id);
            return s.Patients.Add(new PatientRow { Identifier = "P-7", PracticeId = p.Id, ControllerId = c.Id, ImplantDate = implanted ? new DateTime(2024, 3, 5) : null });
        });
        // The display page takes the patient id as a parameter.
        var page = app.Ui.Render<AutoPatientDisplayPage>(p => p.Add(x => x.Id, patient.Id));

        page.WaitForAssertion(() => Assert.Contains("Harbour Clinic", page.Markup), Wait);
        Assert.Contains("C-5", page.Markup);
        Assert.Contains(shown, page.Markup);
    }

    [Fact]
    public async Task AllocatingToAnotherPracticeAsksFirstThenMovesTheController()
    {
        await using var app = await TestApp.Start();
        var (controller, target) = app.Seed(s =>
        {
            var old = s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-3" });
            s.Allocate(c.Id, old.Id);
            return (c, p);
        });
        var page = Page<AutoControllerListPage>(app);
        // Each row's Allocate button opens a dialog with a single practice picker, so the unscoped
        // toggle selector in Pick is enough.
        Click(page, "list-item button[aria-label=Allocate]");
        Pick(page, ".select-toggle", "Harbour Clinic");
        Click(page, "[role=dialog] button[type=submit]");

        // Moving between practices uses a practice-only wording, distinct from the
        // patient-conflict text.
        page.WaitForAssertion(() => Assert.Contains(
            "The controller C-3 is currently assigned to the practice Hill Surgery. Completing this action will cause Hill Surgery to lose access.", page.Markup), Wait);
        Click(page, "message-box button.confirm");

        // After confirming, the controller's practice is the target.
        page.WaitForAssertion(() => Assert.Equal(target.Id, app.Seed(s => s.PracticeOfController(controller.Id))), Wait);
        // Two allocation rows afterwards: the move adds a row rather than overwriting the old one.
        Assert.Equal(2, app.Seed(s => s.Allocations.Count));
    }

    [Fact]
    public async Task AllocatingToTheSamePracticeChangesNothing()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            var p = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var c = s.Controllers.Add(new ControllerRow { SerialNumber = "C-3" });
            s.Allocate(c.Id, p.Id);
            return c;
        });
        var page = Page<AutoControllerListPage>(app);
        Click(page, "list-item button[aria-label=Allocate]");
        // The picker must show the current practice before submit, or the dialog could be
        // submitted with nothing selected.
        page.WaitForAssertion(() => Assert.Contains("Harbour Clinic", page.Find("[role=dialog] .select-toggle").TextContent), Wait);
        Click(page, "[role=dialog] button[type=submit]");

        // Submitting the unchanged practice closes the dialog with no confirmation.
        page.WaitForAssertion(() => Assert.Empty(page.FindAll("[role=dialog]")), Wait);
        // No new allocation row is written.
        Assert.Equal(1, app.Seed(s => s.Allocations.Count));
    }

    /// <summary>
    /// Renders the page as child content of the modal host, so dialogs and message boxes it opens
    /// have somewhere to render. Pages needing no dialog are rendered directly instead.
    /// </summary>
    internal static IRenderedComponent<SyritecCascadingBlazoredModal> Page<TPage>(TestApp app) where TPage : IComponent =>
        app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<TPage>());

    /// <summary>
    /// Single throws when the text matches no row or more than one.
    /// </summary>
    internal static IElement Row(IRenderedComponent<IComponent> page, string text) =>
        page.FindAll("list-item").Single(r => r.TextContent.Contains(text));

    /// <summary>
    /// Takes each row's summary-for cell, which is the row's display name. The '!' assumes every
    /// row has one.
    /// </summary>
    internal static List<string> Names(IRenderedComponent<IComponent> page) =>
        page.FindAll("list-item").Select(r => r.QuerySelector("summary-for")!.TextContent.Trim()).ToList();

    /// <summary>Clicks the element once it is there (again if a re-render replaced it first).</summary>
    internal static void Click(IRenderedComponent<IComponent> page, string selector) =>
        page.WaitForAssertion(() => page.Find(selector).Click(), Wait);

    /// <summary>
    /// Retried like Click. Change raises the change event, which the text inputs and selects here
    /// bind on.
    /// </summary>
    internal static void Change(IRenderedComponent<IComponent> page, string selector, string value) =>
        page.WaitForAssertion(() => page.Find(selector).Change(value), Wait);

    /// <summary>Opens the picker (in the dialog, unless told), searches for <paramref name="text"/> and picks it.</summary>
    internal static void Pick(IRenderedComponent<IComponent> page, string toggle, string text, bool dialog = true)
    {
        // The toggle is scoped to the open dialog unless dialog is false.
        Click(page, dialog ? $"[role=dialog] {toggle}" : toggle);
        // The search box exists only after the toggle opens the options, hence the retry.
        page.WaitForAssertion(() => page.Find("select-options input").Input(text), Wait);
        // Options filter asynchronously, so the click retries until an option whose trimmed text
        // equals the search text appears. The first such option is clicked.
        page.WaitForAssertion(() => page.FindAll("select-option").First(o => o.TextContent.Trim() == text).Click(), Wait);
    }
}
