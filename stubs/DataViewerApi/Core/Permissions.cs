// Stand-in for the DataViewer web API server (not part of this repository's product): the permission table and the calling user.
using SyriTec.DataViewer.Web.Shared.Models;

namespace DataViewerApi;

public enum UserKind
{
    StaffAdmin,
    StaffRegular,
    PracticeAdmin,
    PracticeRegular,
    PracticeUploadOnly,
}

/// <summary>
/// The one place that says what each kind of user may do (the 22 flags of
/// <see cref="DataViewerUserPermissions"/>). Every endpoint checks these flags, never the kind:
/// <code>
/// flag                          staff admin  staff regular  practice admin  practice regular  upload only
/// CanGenerateReport                  x             x              x                x
/// CanViewPatients                    x             x              x                x
/// CanViewControllers                 x             x              x                x
/// CanUploadData                      x             x              x                x               x
/// CanAdd/Edit/DeletePatients         x             x              x
/// CanAdd/Edit/DeletePractices        x             x
/// CanAdd/Edit/DeleteControllers      x             x
/// CanAllocateControllers             x             x
/// CanDownloadControllerData          x             x              x
/// CanInvite/Edit/DeletePracticeUsers x             x              x (own practice)
/// CanInviteInternalStaff             x
/// CanEditInternalStaff               x             x
/// CanDeleteInternalStaff             x
/// CanEditReportConfiguration         x             x
/// </code>
/// Beyond the flags: practice users see only their own practice's practice, patients,
/// controllers (those allocated to it), users and data, and no Syritec-only report items; the
/// exception log and maintenance routes are for internal staff; only an admin changes a role.
/// </summary>
public static class PermissionTable
{
    public static UserKind KindOf(UserRow user) => user switch
    {
        { IsStaff: true, IsAdmin: true } => UserKind.StaffAdmin,
        { IsStaff: true } => UserKind.StaffRegular,
        { IsAdmin: true } => UserKind.PracticeAdmin,
        { UploadOnly: true } => UserKind.PracticeUploadOnly,
        _ => UserKind.PracticeRegular,
    };

    public static DataViewerUserPermissions For(UserKind kind)
    {
        bool staff = kind is UserKind.StaffAdmin or UserKind.StaffRegular;
        bool staffAdmin = kind == UserKind.StaffAdmin;
        bool viewer = kind != UserKind.PracticeUploadOnly;
        bool patientEditor = staff || kind == UserKind.PracticeAdmin;
        return new DataViewerUserPermissions
        {
            CanGenerateReport = viewer,
            CanViewPatients = viewer,
            CanViewControllers = viewer,
            CanUploadData = true,
            CanAddPatients = patientEditor,
            CanEditPatients = patientEditor,
            CanDeletePatients = patientEditor,
            CanAddPractices = staff,
            CanEditPractices = staff,
            CanDeletePractices = staff,
            CanAddControllers = staff,
            CanEditControllers = staff,
            CanDeleteControllers = staff,
            CanAllocateControllers = staff,
            CanDownloadControllerData = patientEditor,
            CanInvitePracticeUsers = patientEditor,
            CanEditPracticeUsers = patientEditor,
            CanDeletePracticeUsers = patientEditor,
            CanInviteInternalStaff = staffAdmin,
            CanEditInternalStaff = staff,
            CanDeleteInternalStaff = staffAdmin,
            CanEditReportConfiguration = staff,
        };
    }
}

/// <summary>The user a request is made for, with their flags and what they may see.</summary>
public sealed class Caller
{
    public Caller(UserRow user)
    {
        User = user;
        Can = PermissionTable.For(PermissionTable.KindOf(user));
    }

    public UserRow User { get; }

    public DataViewerUserPermissions Can { get; }

    public bool IsStaff => User.IsStaff;

    /// <summary>A practice user's practice (null for staff).</summary>
    public Guid? PracticeId => User.IsStaff ? null : User.PracticeId;

    public bool SeesPractice(Guid? practiceId) => IsStaff || (practiceId is not null && practiceId == PracticeId);

    /// <summary>Throws 403 with <paramref name="message"/> unless <paramref name="allowed"/>.</summary>
    public void Require(bool allowed, string message)
    {
        if (!allowed)
            throw new ApiException(403, message);
    }

    public void RequireStaff(string message) => Require(IsStaff, message);
}
