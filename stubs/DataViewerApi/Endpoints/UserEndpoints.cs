// Stand-in for the DataViewer web API server (not part of this repository's product): user context, access tickets, staff and practice users, invites, user and profile updates.
using Breezer.Web.Shared.Models.Users;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Invite;

namespace DataViewerApi;

public static class UserEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGroup("SyritecUserContextProvider").Get("GetAsync", c => Context(c.S, c.Me));
        api.MapGroup("AccessTicket").Get("Generate", c => Api.NewTicket(c.S, c.Me));

        var staff = api.MapGroup("InternalStaff");
        staff.MapSelections(c => Staff(c).Select(u => new InternalStaffSummaryModel { Id = u.Id, Name = $"{u.FirstName} {u.LastName}" }));
        staff.MapList<InternalStaffModel, InternalStaffFilterModel>(c => Staff(c).Select(StaffModel), null, "LastName");
        staff.Get("display", c => StaffModel(FindStaff(c, c.Q<Guid>("id"))));
        staff.Delete("", c =>
        {
            c.Me.Require(c.Me.Can.CanDeleteInternalStaff, "You may not delete internal staff.");
            var user = FindStaff(c, c.Q<Guid>("id"));
            c.Me.Require(user != c.Me.User, "You may not delete yourself.");
            c.S.Users.Remove(user.Id);
            return null;
        });

        var practiceUsers = api.MapGroup("PracticeUser");
        practiceUsers.MapSelections(c => PracticeUsers(c).Select(u => new PracticeUserSummaryModel { Id = u.Id, Name = $"{u.FirstName} {u.LastName}" }));
        practiceUsers.MapList<PracticeUserModel, PracticeUserFilterModel>(c => PracticeUsers(c).Select(u => PracticeUserModel(c.S, u)),
            (f, r) => f.Practice is null || r.Practice?.Id == f.Practice.Id, "LastName");
        practiceUsers.Get("display", c => PracticeUserModel(c.S, FindPracticeUser(c, c.Q<Guid>("id"))));
        practiceUsers.Delete("", c =>
        {
            c.Me.Require(c.Me.Can.CanDeletePracticeUsers, "You may not delete practice users.");
            var user = FindPracticeUser(c, c.Q<Guid>("id"));
            c.Me.Require(user != c.Me.User, "You may not delete yourself.");
            c.S.Users.Remove(user.Id);
            return null;
        });

        var invite = api.MapGroup("UserInvite");
        invite.Post("InvitePracticeUser", c =>
        {
            var model = c.Body<PracticeUserInviteModel>();
            c.Me.Require(c.Me.Can.CanInvitePracticeUsers, "You may not invite practice users.");
            var practice = c.S.Practices.Get(model.PracticeId, "practice");
            c.Me.Require(c.Me.SeesPractice(practice.Id), "You may not invite users to that practice.");
            var user = NewUser(c, model.FirstName, model.LastName, model.Email, model.IsAdmin, model.Message);
            user.PracticeId = practice.Id;
            return PracticeUserModel(c.S, user);
        });
        invite.Post("InviteSyritecUser", c =>
        {
            var model = c.Body<UserInviteModel>();
            c.Me.Require(c.Me.Can.CanInviteInternalStaff, "You may not invite internal staff.");
            var user = NewUser(c, model.FirstName, model.LastName, model.Email, model.IsAdmin, model.Message);
            user.IsStaff = true;
            return StaffModel(user);
        });
        invite.Post("ResendPracticeUserInvite", c =>
        {
            c.Me.Require(c.Me.Can.CanInvitePracticeUsers, "You may not invite practice users.");
            SendInvite(c, FindPracticeUser(c, c.Q<Guid>("user")), null);
            return null;
        });
        invite.Post("ResendSyritecUserInvite", c =>
        {
            c.Me.Require(c.Me.Can.CanInviteInternalStaff, "You may not invite internal staff.");
            SendInvite(c, FindStaff(c, c.Q<Guid>("user")), null);
            return null;
        });

        api.MapGroup("UserUpdate").Post("UpdateUser", c =>
        {
            var model = c.Body<UserEditRetrieveModel>();
            var user = c.S.Users.Get(model.Id, "user");
            bool self = user == c.Me.User;
            bool mayEdit = user.IsStaff
                ? c.Me.Can.CanEditInternalStaff
                : c.Me.Can.CanEditPracticeUsers && c.Me.SeesPractice(user.PracticeId);
            c.Me.Require(mayEdit || self, user.IsStaff ? "You may not edit internal staff." : "You may not edit this user.");
            if (model.IsAdmin != user.IsAdmin)
                c.Me.Require(mayEdit && c.Me.User.IsAdmin, "Only an admin may change a user's role.");
            user.FirstName = Lists.Required(model.FirstName, "First name is required.");
            user.LastName = Lists.Required(model.LastName, "Last name is required.");
            user.IsAdmin = model.IsAdmin;
            return null;
        });

        var profile = api.MapGroup("UserProfile");
        profile.Post("UpdateMyDetails", c =>
        {
            var model = c.Body<UserProfileEditRetrieveModel>();
            var me = c.Me.User;
            var zone = string.IsNullOrWhiteSpace(model.TimeZoneId) ? null : model.TimeZoneId.Trim();
            if (zone is not null && SyritecTimeZoneProvider.GetTimeZoneFor(zone) is null)
                throw new ApiException(400, $"Unknown time zone '{zone}'.");
            me.FirstName = Lists.Required(model.FirstName, "First name is required.");
            me.LastName = Lists.Required(model.LastName, "Last name is required.");
            me.TimeZoneId = zone;
            me.ReceiveEmailNotifications = model.ReceiveEmailNotifications;
            return null;
        });
        profile.Post("UpdateAvatarImage", c => { c.Me.User.AvatarDocumentId = c.Q<Guid?>("newDocumentId"); return null; });
        profile.Post("SetAvatarColour", c => { c.Me.User.AvatarColour = c.Q<string>("colourCode"); return null; });
        profile.Post("RequestPasswordReset", c =>
        {
            c.S.Mail(c.Me.User.Email, "Reset your DataViewer password", "Follow the link in this mail to choose a new password.");
            return null;
        });
    }

    public static DataViewerUserContextModel Context(Store s, Caller me)
    {
        var u = me.User;
        return new DataViewerUserContextModel
        {
            User = new UserInfoModel { Id = u.Id, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email },
            IsAdmin = u.IsAdmin,
            IsSyritecUser = u.IsStaff,
            IsPracticeUser = !u.IsStaff,
            SyritecUser = u.IsStaff ? StaffModel(u) : null,
            PracticeUser = u.IsStaff ? null : PracticeUserModel(s, u),
            Practice = u.IsStaff ? null : s.PracticeSummary(u.PracticeId),
            TimeZoneId = u.TimeZoneId,
            ReceiveEmailNotifications = u.ReceiveEmailNotifications,
            Permissions = me.Can,
        };
    }

    private static IEnumerable<UserRow> Staff(Ctx c)
    {
        c.Me.RequireStaff("You may not view internal staff.");
        return c.S.Users.Where(u => u.IsStaff);
    }

    private static UserRow FindStaff(Ctx c, Guid id) => Staff(c).FirstOrDefault(u => u.Id == id) ?? throw new ApiException(404, "No such staff member.");

    private static IEnumerable<UserRow> PracticeUsers(Ctx c) => c.S.Users.Where(u => !u.IsStaff && c.Me.SeesPractice(u.PracticeId));

    private static UserRow FindPracticeUser(Ctx c, Guid id) =>
        PracticeUsers(c).FirstOrDefault(u => u.Id == id) ?? throw new ApiException(404, "No such practice user.");

    private static InternalStaffModel StaffModel(UserRow u) => Lists.Copy<InternalStaffModel>(u);

    private static PracticeUserModel PracticeUserModel(Store s, UserRow u) => Lists.Copy<PracticeUserModel>(u, m => m.Practice = s.PracticeSummary(u.PracticeId));

    private static UserRow NewUser(Ctx c, string? first, string? last, string? email, bool isAdmin, string? message)
    {
        email = Lists.Required(email, "Email is required.");
        if (!email.Contains('@'))
            throw new ApiException(400, $"'{email}' is not an email address.");
        if (c.S.FindUser(email) is not null)
            throw new ApiException(409, $"A user with the email {email} already exists.");
        var user = c.S.Users.Add(new UserRow
        {
            Email = email,
            FirstName = Lists.Required(first, "First name is required."),
            LastName = Lists.Required(last, "Last name is required."),
            IsAdmin = isAdmin,
        });
        SendInvite(c, user, message);
        return user;
    }

    private static void SendInvite(Ctx c, UserRow user, string? message) =>
        c.S.Mail(user.Email, "You are invited to the DataViewer",
            $"{c.Me.User.FirstName} {c.Me.User.LastName} invites you to the DataViewer.{(string.IsNullOrWhiteSpace(message) ? "" : "\n\n" + message)}");
}
