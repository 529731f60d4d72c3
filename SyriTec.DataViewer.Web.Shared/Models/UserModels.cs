/*
 * Describes users in two groups, practice users and internal staff, who share BaseUserModel's id,
 * names, email and admin flag. Each group has a combined list and display model, a summary, an
 * Id-only update model and a filter. Editing another user and editing one's own profile use
 * separate models. DataViewerUserContextModel gathers the signed-in user, role flags, time zone
 * and permission flags in one object. The attribute has no members and only marks properties.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Models.Users;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>Marks a list-model property that practice users do not see as a column.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class PracticeUserHiddenAttribute : Attribute
{
}

public class BaseUserModel
{
    public Guid Id { get; set; }

    [Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Display(Name = "Last Name")]
    public string LastName { get; set; }

    public string Email { get; set; }

    /// <summary>
    /// Virtual so that PracticeUserModel can declare it again through override.
    /// </summary>
    [Display(Name = "Admin")]
    public virtual bool IsAdmin { get; set; }
}

public class PracticeUserModel : BaseUserModel, IEntityListModel, IEntityDisplayModel
{
    /// <summary>False until the invite is accepted.</summary>
    public bool Active { get; set; }

    /// <summary>Declared again so that its column follows Active, as the practice user list draws it.</summary>
    [Display(Name = "Admin")]
    public override bool IsAdmin { get; set; }

    /// <summary>
    /// A plain bool with no link to the permission flags below.
    /// </summary>
    [Display(Name = "Upload Only")]
    public bool UploadOnly { get; set; }

    /// <summary>
    /// Not nullable, unlike the practice on the user context, and hidden from practice users by the
    /// attribute.
    /// </summary>
    [PracticeUserHidden]
    public PracticeSummaryModel Practice { get; set; }
}

public class PracticeUserSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

public class PracticeUserUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }
}

public class PracticeUserFilterModel : KeywordsFilterModel
{
    /// <summary>
    /// A single optional practice, where other filters in these models take lists.
    /// </summary>
    public PracticeSummaryModel? Practice { get; set; }
}

/// <summary>
/// Adds nothing to BaseUserModel; it only joins the list and display interfaces.
/// </summary>
public class InternalStaffModel : BaseUserModel, IEntityListModel, IEntityDisplayModel
{
}

public class InternalStaffSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

public class InternalStaffUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }
}

public class InternalStaffFilterModel : KeywordsFilterModel
{
}

/// <summary>Another user's editable details (names and role).</summary>
public class UserEditRetrieveModel : IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required, StringLength(100), Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Required, StringLength(100), Display(Name = "Last Name")]
    public string LastName { get; set; }

    /// <summary>
    /// Both names are required, at most 100 characters; Id and the admin flag carry no limits, and
    /// Email is not part of this model.
    /// </summary>
    [Display(Name = "Admin")]
    public bool IsAdmin { get; set; }
}

/// <summary>The signed-in user's own details.</summary>
public class UserProfileEditRetrieveModel
{
    public Guid Id { get; set; }

    /// <summary>The avatar as the UI's avatar cache gives it (an image address or data URL).</summary>
    public string? Avatar { get; set; }

    [Required, StringLength(100), Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Required, StringLength(100), Display(Name = "Last Name")]
    public string LastName { get; set; }

    /// <summary>
    /// Email has no attributes, and the profile holds no admin flag.
    /// </summary>
    public string Email { get; set; }

    [Display(Name = "Time Zone")]
    public string? TimeZoneId { get; set; }

    [Display(Name = "Receive Email Notifications")]
    public bool ReceiveEmailNotifications { get; set; }
}

/// <summary>Who is signed in and what they may do. Exactly one of PracticeUser / SyritecUser is set.</summary>
public class DataViewerUserContextModel
{
    public UserInfoModel User { get; set; }

    /// <summary>
    /// These flags are plain properties stored beside PracticeUser and SyritecUser; nothing in this
    /// class derives one from the other.
    /// </summary>
    public bool IsAdmin { get; set; }

    public bool IsPracticeUser { get; set; }

    public bool IsSyritecUser { get; set; }

    public PracticeUserModel? PracticeUser { get; set; }

    public InternalStaffModel? SyritecUser { get; set; }

    /// <summary>A practice user's practice.</summary>
    public PracticeSummaryModel? Practice { get; set; }

    public string? TimeZoneId { get; set; }

    public bool ReceiveEmailNotifications { get; set; }

    /// <summary>
    /// Created with the model, so Permissions is never null on a fresh instance and every flag
    /// starts false.
    /// </summary>
    public DataViewerUserPermissions Permissions { get; set; } = new();
}

/// <summary>
/// Each right is its own bool; none is computed here from IsAdmin or the role flags.
/// </summary>
public class DataViewerUserPermissions
{
    public bool CanGenerateReport { get; set; }
    public bool CanViewPatients { get; set; }
    public bool CanViewControllers { get; set; }
    public bool CanUploadData { get; set; }
    public bool CanAddPatients { get; set; }
    public bool CanEditPatients { get; set; }
    public bool CanDeletePatients { get; set; }
    public bool CanAddPractices { get; set; }
    public bool CanEditPractices { get; set; }
    public bool CanDeletePractices { get; set; }
    public bool CanAddControllers { get; set; }
    public bool CanEditControllers { get; set; }
    public bool CanDeleteControllers { get; set; }
    public bool CanAllocateControllers { get; set; }
    public bool CanDownloadControllerData { get; set; }
    public bool CanInvitePracticeUsers { get; set; }
    public bool CanEditPracticeUsers { get; set; }
    public bool CanDeletePracticeUsers { get; set; }
    public bool CanInviteInternalStaff { get; set; }
    public bool CanEditInternalStaff { get; set; }
    public bool CanDeleteInternalStaff { get; set; }
    public bool CanEditReportConfiguration { get; set; }
}
