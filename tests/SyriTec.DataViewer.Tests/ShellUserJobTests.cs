/*
 * Covers the application shell and user management through rendered pages and direct service
 * calls. It tests which nav links and account items each kind of user sees, saving the profile,
 * and the theme toggle. It also covers the staff and practice user lists with their invites,
 * deletes and edits, and the refusals the API gives users without the right flags. StartAs seeds a
 * signed-in user of a chosen UserKind, Layout wraps content in the main layout, and Check and
 * Scripts help with toggles and JS calls; Pick, Click, Change, Names and Page come from
 * PracticePatientJobTests. Tests read results back from the store through app.Seed after the UI
 * has acted.
 */
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using SyriTec.DataViewer.Web.UI.Pages.User;
using static SyriTec.DataViewer.Tests.PracticePatientJobTests;

namespace SyriTec.DataViewer.Tests;

/// <summary>The shell, account, profile, theme, staff and practice users and invites, and what a practice user may do.</summary>
public class ShellUserJobTests
{
    /// <summary>
    /// Ten-second limit for every polling wait in this class.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Theory]
    [InlineData(UserKind.StaffAdmin, "Clinical Reports|Patients|Practices|Controllers")]
    [InlineData(UserKind.PracticeAdmin, "Clinical Reports|Patients|Controllers")]
    [InlineData(UserKind.PracticeUploadOnly, "")]
    public async Task NavLinksFollowTheUsersFlags(UserKind kind, string links)
    {
        await using var app = await StartAs(kind);
        var layout = Layout(app);

        // The upload widget appearing shows the layout has loaded for the signed-in user; reading
        // the links earlier could catch an empty nav.
        layout.WaitForAssertion(() => Assert.NotNull(layout.Find("upload-widget")), Wait);
        // Staff admins also get Practices, practice admins do not, and upload-only users get no
        // links at all.
        Assert.Equal(links, string.Join("|", layout.FindAll("header nav a").Select(a => a.TextContent.Trim())));
    }

    [Theory]
    [InlineData(UserKind.StaffRegular, "My Profile|SyriTec Settings")]
    [InlineData(UserKind.PracticeRegular, "My Profile")]
    public async Task AccountWidgetOffersProfileSettingsForStaffAndSignsOut(UserKind kind, string links)
    {
        await using var app = await StartAs(kind);
        var layout = Layout(app);
        // Clicking the avatar opens the account dropdown with the user card.
        Click(layout, "header user-avatar");

        layout.WaitForAssertion(() => Assert.Equal(links, string.Join("|", layout.FindAll(".account-dropdown a").Select(a => a.TextContent))), Wait);
        Assert.Equal("Sam Smith", layout.Find(".user-card name").TextContent);
        var navigation = app.Ui.Services.GetRequiredService<NavigationManager>();
        // Navigating away must close the popup; the next step opens it again to reach the sign-out
        // button.
        layout.InvokeAsync(() => navigation.NavigateTo("/user/settings"));
        layout.WaitForAssertion(() => Assert.Empty(layout.FindAll("popup-content")), Wait);
        Click(layout, "header user-avatar");
        Click(layout, "button.sign-out");
        // Signing out navigates to the logout endpoint.
        Assert.EndsWith("/authentication/logout", navigation.Uri);
    }

    [Fact]
    public async Task ProfileSaveStoresTheDetailsAndRefreshesTheUserContext()
    {
        await using var app = await TestApp.Start();
        // The profile page is the layout's body, so the header's user card can show the saved name
        // afterwards.
        var layout = Layout(app, b => { b.OpenComponent<UserProfilePage>(0); b.CloseComponent(); });
        layout.WaitForAssertion(() => Assert.Equal("Ada", layout.Find("input[placeholder='Enter First Name...']").GetAttribute("value")), Wait);

        Change(layout, "input[placeholder='Enter First Name...']", "Adele");
        Click(layout, "user-profile-page .select-toggle");
        // Typing in the options' search box narrows the zone list before the matching option is
        // clicked.
        layout.Find("select-options input").Input("Berlin");
        layout.WaitForAssertion(() => layout.FindAll("select-option").Single(o => o.TextContent.StartsWith("Europe/Berlin")).Click(), Wait);
        Click(layout, "user-profile-page button[type=submit]");

        layout.WaitForAssertion(() => Assert.Contains("Your profile has been saved.", layout.Markup), Wait);
        // The stored user row is read back to check that both fields reached the store.
        var me = app.Seed(s => s.FindUser(TestApp.AdminEmail)!);
        Assert.Equal(("Adele", "Europe/Berlin"), (me.FirstName, me.TimeZoneId));
        Click(layout, "header user-avatar");
        // The header card shows the new first name without a restart, so the user context was
        // refreshed after the save.
        layout.WaitForAssertion(() => Assert.Equal("Adele Admin", layout.Find(".user-card name").TextContent), Wait);
    }

    [Fact]
    public async Task ThemeToggleIsKeptInTheBrowserAndSetsTheBodyClass()
    {
        await using var app = await TestApp.Start();
        var layout = Layout(app, b => { b.OpenComponent<ThemeToggle>(0); b.CloseComponent(); });

        // Turning dark mode on must add the body class and also store the choice in local storage,
        // both done through eval.
        Check(layout, "option-toggle input", true);
        layout.WaitForAssertion(() => Assert.Contains(Scripts(app), s => s == "document.body.classList.add(\"dark\")"), Wait);
        Assert.Contains("window.localStorage.setItem(\"theme\", \"Dark\")", Scripts(app));
        Check(layout, "option-toggle input", false);
        layout.WaitForAssertion(() => Assert.Contains(Scripts(app), s => s == "document.body.classList.remove(\"dark\")"), Wait);
        // Checking the last setItem shows the stored theme is now Light, not just that a Light
        // call happened at some point.
        Assert.Equal("window.localStorage.setItem(\"theme\", \"Light\")", Scripts(app).Last(s => s.Contains("setItem")));
    }

    [Fact]
    public async Task StaffListIsOrderedByLastNameAndDeletesAfterConfirming()
    {
        await using var app = await TestApp.Start();
        // Two more staff users; the row of the second is kept so its deletion can be checked.
        var zed = app.Seed(s =>
        {
            s.Users.Add(new UserRow { Email = "b@syritec.local", FirstName = "Bo", LastName = "Brown", IsStaff = true });
            return s.Users.Add(new UserRow { Email = "z@syritec.local", FirstName = "Zed", LastName = "Zulu", IsStaff = true });
        });
        var page = Page<SyritecUserListPage>(app);
        // Ordered by last name, the rows are Admin, Brown and Zulu.
        page.WaitForAssertion(() => Assert.Equal(["Ada", "Bo", "Zed"], Names(page)), Wait);
        page.WaitForAssertion(() => Assert.Contains("Invite", page.Find("list-actions").TextContent), Wait);

        // The last row is the Zulu entry, and deleting it needs confirmation first.
        Click(page, "list-item:last-child button[aria-label=Delete]");
        Click(page, "[role=dialog] button.confirm");

        page.WaitForAssertion(() => Assert.Equal(["Ada", "Bo"], Names(page)), Wait);
        // The row must be gone from the store, not only from the list.
        Assert.Null(app.Seed(s => s.Users.Find(zed.Id)));
    }

    [Theory]
    [InlineData(true, false, true)]
    [InlineData(false, false, false)]
    [InlineData(false, true, true)]
    public async Task StaffDisplayOffersEditToAdminsAndToTheUserThemself(bool admin, bool own, bool offered)
    {
        // The signed-in user is the one added below, with admin set by the case.
        await using var app = await TestApp.Start("sam@syritec.local");
        var shown = app.Seed(s =>
        {
            var me = s.Users.Add(new UserRow { Email = "sam@syritec.local", FirstName = "Sam", LastName = "Smith", IsStaff = true, IsAdmin = admin });
            // The record shown is either the signed-in user's own or the seeded admin's.
            return own ? me : s.FindUser(TestApp.AdminEmail)!;
        });
        var page = app.Ui.Render<AutoInternalStaffDisplayPage>(p => p.Add(x => x.Id, shown.Id));

        page.WaitForAssertion(() => Assert.Contains(shown.Email, page.Markup), Wait);
        // Edit is offered to admins for anyone, and to a non-admin only on their own record.
        page.WaitForAssertion(() => Assert.Equal(offered, page.Markup.Contains("Edit User Details")), Wait);
    }

    [Fact]
    public async Task StaffInviteChecksTheEmailThenCreatesTheUserAndMailsThem()
    {
        await using var app = await TestApp.Start();
        var page = Page<SyritecUserListPage>(app);
        Click(page, "list-actions button");
        Change(page, "[role=dialog] input[placeholder='Enter First Name...']", "Rita");
        Change(page, "[role=dialog] input[placeholder='Enter Last Name...']", "Regular");
        // An address with no valid form keeps the dialog open with a validation message.
        Change(page, "[role=dialog] input[placeholder='Enter Email...']", "not-an-email");
        Click(page, "[role=dialog] button[type=submit]");
        page.WaitForAssertion(() => Assert.Contains("'Email' is not a valid email address.", page.Find("[role=dialog]").TextContent), Wait);

        Change(page, "[role=dialog] input[placeholder='Enter Email...']", "rita@syritec.local");
        Click(page, "[role=dialog] button[type=submit]");

        page.WaitForAssertion(() => Assert.Contains("Rita", Names(page)), Wait);
        var rita = app.Seed(s => s.FindUser("rita@syritec.local")!);
        // Invited staff start as staff who are neither admin nor active.
        Assert.True(rita.IsStaff && !rita.IsAdmin && !rita.Active);
        // An outbox message to the new address shows the invite mail was queued.
        Assert.Contains(app.Seed(s => s.Outbox.ToList()), m => m.To == "rita@syritec.local");
    }

    [Fact]
    public async Task PracticeUsersAreFilteredByPracticeAndKeywords()
    {
        await using var app = await TestApp.Start();
        // Two practices: the first has two users, one an admin, and the second has one.
        app.Seed(s =>
        {
            var a = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" });
            var b = s.Practices.Add(new PracticeRow { Name = "Hill Surgery" });
            s.Users.Add(new UserRow { Email = "pat@harbour.example", FirstName = "Pat", LastName = "Partner", PracticeId = a.Id, IsAdmin = true });
            s.Users.Add(new UserRow { Email = "kim@harbour.example", FirstName = "Kim", LastName = "Keeper", PracticeId = a.Id });
            return s.Users.Add(new UserRow { Email = "hal@hill.example", FirstName = "Hal", LastName = "Hill", PracticeId = b.Id });
        });
        var page = Page<PracticeUserListPage>(app);
        // With no filter, every practice user is listed.
        page.WaitForAssertion(() => Assert.Equal(["Hal", "Kim", "Pat"], Names(page)), Wait);
        Assert.Equal(["First Name", "Last Name", "Email", "Active", "Admin", "Upload Only", "Practice"],
            page.FindAll("list-items-grid-header-property").Select(e => e.TextContent.Trim()));
        // Row index 2 is the admin of the first practice; booleans render as Yes or No, and the
        // practice is shown by name.
        Assert.Equal(["Pat", "Partner", "pat@harbour.example", "No", "Yes", "No", "Harbour Clinic"],
            page.FindAll("list-item")[2].QuerySelectorAll("summary-for").Select(e => e.TextContent.Trim()));

        // Filtering by practice leaves only that practice's two users.
        Pick(page, ".select-toggle", "Harbour Clinic", dialog: false);
        page.WaitForAssertion(() => Assert.Equal(["Kim", "Pat"], Names(page)), Wait);
        // The lower-case keyword still matches the Keeper last name.
        page.Find("list-filter input").Input("keeper");
        page.Find("list-filter form").Submit();
        page.WaitForAssertion(() => Assert.Equal(["Kim"], Names(page)), Wait);
    }

    [Fact]
    public async Task PracticeAdminIsOfferedUpdateOnTheirPracticesUsers()
    {
        await using var app = await StartAs(UserKind.PracticeAdmin);
        // The practice that StartAs created for the signed-in practice admin.
        var practiceId = app.Seed(s => s.FindUser("sam@practice.example")!.PracticeId!.Value);
        var page = app.Ui.Render<AutoPracticeDisplayPage>(p => p.Add(x => x.Id, practiceId));

        // The practice admin is offered an Update action on the listed user rows.
        page.WaitForAssertion(() => Assert.Contains("Update", page.FindAll("list-item button").Select(b => b.GetAttribute("aria-label"))), Wait);
    }

    [Fact]
    public async Task PracticeUserInviteNeedsAPracticeThenCreatesTheUser()
    {
        await using var app = await TestApp.Start();
        var practice = app.Seed(s => s.Practices.Add(new PracticeRow { Name = "Harbour Clinic" }));
        // The invite page is rendered on its own, with no modal host.
        var page = app.Ui.Render<InvitePracticeUser>();
        Change(page, "input[placeholder='Enter First Name...']", "Pat");
        Change(page, "input[placeholder='Enter Last Name...']", "Partner");
        Change(page, "input[placeholder='Enter Email...']", "pat@harbour.example");
        // The bool editor is the admin flag, as the stored IsAdmin confirms below.
        Check(page, "editor-for-bool input", true);
        Click(page, "button[type=submit]");
        // Without a practice the form refuses, and no user is stored.
        page.WaitForAssertion(() => Assert.Contains("Please select a practice.", page.Markup), Wait);
        Assert.Null(app.Seed(s => s.FindUser("pat@harbour.example")));

        Pick(page, ".select-toggle", "Harbour Clinic", dialog: false);
        Click(page, "button[type=submit]");

        // Polls the store until the user exists before reading the row.
        page.WaitForAssertion(() => Assert.NotNull(app.Seed(s => s.FindUser("pat@harbour.example"))), Wait);
        var pat = app.Seed(s => s.FindUser("pat@harbour.example")!);
        Assert.Equal((practice.Id, true, false), (pat.PracticeId, pat.IsAdmin, pat.IsStaff));
        // After the invite, the page navigates to the site root.
        Assert.EndsWith("/", app.Ui.Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public async Task UpdateUserModalSavesNamesAndRole()
    {
        await using var app = await TestApp.Start();
        var sam = app.Seed(s => s.Users.Add(new UserRow { Email = "sam@syritec.local", FirstName = "Sam", LastName = "Staff", IsStaff = true }));
        // The display page sits inside the modal host so its edit dialog has somewhere to open.
        var page = app.Ui.Render<Web.UI.Components.BreezerOverrides.SyritecCascadingBlazoredModal>(p =>
            p.AddChildContent<AutoInternalStaffDisplayPage>(d => d.Add(x => x.Id, sam.Id)));
        page.WaitForAssertion(() => page.FindAll("button").Single(b => b.TextContent.Contains("Edit User Details")).Click(), Wait);
        page.WaitForAssertion(() => Assert.Equal("Update info for Sam Staff", page.Find(".blazored-modal-title").TextContent), Wait);

        Change(page, "[role=dialog] input[placeholder='Enter First Name...']", "Samuel");
        // The option toggle in the dialog sets the admin role.
        Check(page, "[role=dialog] option-toggle input", true);
        Click(page, "[role=dialog] button[type=submit]");

        // Both the new first name and the admin flag are read back from the store inside one poll.
        page.WaitForAssertion(() => Assert.Equal(("Samuel", true), app.Seed(s => (s.Users.Get(sam.Id, "").FirstName, s.Users.Get(sam.Id, "").IsAdmin))), Wait);
    }

    [Theory]
    [InlineData(UserKind.PracticeAdmin, false, true)]
    [InlineData(UserKind.PracticeRegular, false, false)]
    [InlineData(UserKind.PracticeRegular, true, true)]
    public async Task PracticeUserDisplayOffersEditByFlagOrOwnRecord(UserKind kind, bool own, bool offered)
    {
        await using var app = await StartAs(kind);
        // The record shown is either the signed-in user's own or a new colleague in the same
        // practice.
        var shown = app.Seed(s =>
        {
            var me = s.FindUser("sam@practice.example")!;
            return own ? me : s.Users.Add(new UserRow { Email = "kim@practice.example", FirstName = "Kim", LastName = "Keeper", PracticeId = me.PracticeId });
        });
        var page = app.Ui.Render<AutoPracticeUserDisplayPage>(p => p.Add(x => x.Id, shown.Id));

        // The practice name on the page shows the record has loaded before the offer is checked.
        page.WaitForAssertion(() => Assert.Contains("Sam Clinic", page.Markup), Wait);
        // Practice admins get edit on colleagues, and regular users only on themselves.
        page.WaitForAssertion(() => Assert.Equal(offered, page.Markup.Contains("Edit User Details")), Wait);
    }

    [Fact]
    public async Task PracticeUserSeesOnlyTheirPracticesPatientsWithoutPracticeColumnOrEditActions()
    {
        await using var app = await StartAs(UserKind.PracticeRegular);
        app.Seed(s =>
        {
            var other = s.Practices.Add(new PracticeRow { Name = "Other Clinic" });
            // One patient in the user's own practice and one in another practice.
            s.Patients.Add(new PatientRow { Identifier = "OURS", PracticeId = s.FindUser("sam@practice.example")!.PracticeId!.Value });
            return s.Patients.Add(new PatientRow { Identifier = "THEIRS", PracticeId = other.Id });
        });
        var page = app.Ui.Render<AutoPatientListPage>();

        page.WaitForAssertion(() => Assert.Equal(["OURS"], Names(page)), Wait);
        // A practice user does not get the Practice column.
        page.WaitForAssertion(() => Assert.Equal(["Identifier", "Controller"], page.FindAll("list-items-grid-header-property").Select(e => e.TextContent.Trim())), Wait);
        // Each row offers only Display, and the list has no actions such as add.
        page.WaitForAssertion(() => Assert.Equal(["Display"], page.FindAll("list-item button").Select(b => b.GetAttribute("aria-label"))), Wait);
        Assert.Empty(page.FindAll("list-actions button"));
    }

    [Theory]
    [InlineData(UserKind.PracticeAdmin, "practice", "You may not add practices.")]
    [InlineData(UserKind.PracticeRegular, "patient", "You may not add patients.")]
    [InlineData(UserKind.PracticeAdmin, "staff", "You may not view internal staff.")]
    [InlineData(UserKind.PracticeRegular, "role", "Only an admin may change a user's role.")]
    [InlineData(UserKind.StaffRegular, "invite", "You may not invite internal staff.")]
    public async Task ApiRefusesWhatTheUserMayNotDo(UserKind kind, string call, string refusal)
    {
        await using var app = await StartAs(kind);
        // The signed-in user's row, whose id the role change call needs.
        var me = app.Seed(s => s.Users.First(u => u.Email.StartsWith("sam@")));
        var services = app.Ui.Services;
        // Each case calls a client service directly, with no page, so the refusal comes from the
        // API and not from the UI hiding an action.
        Func<Task> act = call switch
        {
            "practice" => () => services.GetRequiredService<IPracticeModelCrudService>().Insert(new PracticeUpdateModel { Name = "Mine" }),
            "patient" => () => services.GetRequiredService<IPatientModelCrudService>().Insert(new PatientUpdateModel { Identifier = "P-1" }),
            "staff" => () => services.GetRequiredService<IInternalStaffModelCrudService>().List(new InternalStaffFilterModel()),
            "role" => () => services.GetRequiredService<IUserUpdateWebService>().UpdateUser(new UserEditRetrieveModel { Id = me.Id, FirstName = "Sam", LastName = "Smith", IsAdmin = true }),
            _ => () => services.GetRequiredService<IUserInviteWebService>().InviteSyritecUser(new() { FirstName = "N", LastName = "N", Email = "n@syritec.local" }),
        };

        // The call must throw HttpRequestException, and its message must equal the expected
        // refusal text.
        Assert.Equal(refusal, (await Assert.ThrowsAsync<HttpRequestException>(act)).Message);
    }

    /// <summary>Starts the program signed in as Sam Smith of the given kind (practice users belong to "Sam Clinic").</summary>
    private static async Task<TestApp> StartAs(UserKind kind)
    {
        // Both staff kinds share one email and have no practice; the practice kinds share another
        // and get a new practice in Europe/London.
        var staff = kind is UserKind.StaffAdmin or UserKind.StaffRegular;
        var email = staff ? "sam@syritec.local" : "sam@practice.example";
        // The app signs in with this email first, and the matching user row is seeded right after.
        var app = await TestApp.Start(email);
        app.Seed(s => s.Users.Add(new UserRow
        {
            Email = email, FirstName = "Sam", LastName = "Smith", IsStaff = staff,
            IsAdmin = kind is UserKind.StaffAdmin or UserKind.PracticeAdmin, UploadOnly = kind == UserKind.PracticeUploadOnly,
            PracticeId = staff ? null : s.Practices.Add(new PracticeRow { Name = "Sam Clinic", TimeZoneId = "Europe/London" }).Id,
        }));
        return app;
    }

    /// <summary>
    /// Uses an empty fragment as the layout's Body when no body is given.
    /// </summary>
    private static IRenderedComponent<IComponent> Layout(TestApp app, RenderFragment? body = null) =>
        app.Ui.Render<SyriTecDataViewerLayout>(p => p.Add(x => x.Body, body ?? (_ => { })));

    /// <summary>
    /// Retries the change until the selector matches, so callers can act on elements that render
    /// after a load.
    /// </summary>
    private static void Check(IRenderedComponent<IComponent> page, string selector, bool value) =>
        page.WaitForAssertion(() => page.Find(selector).Change(value), Wait);

    /// <summary>
    /// Every script passed to eval, in call order, so tests can look for a script or check the
    /// latest one.
    /// </summary>
    private static List<string> Scripts(TestApp app) =>
        app.Ui.JSInterop.Invocations.Where(i => i.Identifier == "eval").Select(i => (string)i.Arguments[0]!).ToList();
}
