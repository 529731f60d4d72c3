using System.ComponentModel.DataAnnotations;

namespace SyriTec.DataViewer.Web.Shared.Models.Invite;

/// <summary>Invites a new user by email, with an optional personal message.</summary>
public class UserInviteModel
{
    [Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Display(Name = "Last Name")]
    public string LastName { get; set; }

    public string Email { get; set; }

    public string? Message { get; set; }

    [Display(Name = "Admin")]
    public bool IsAdmin { get; set; }
}

/// <summary>The practice-user invite form: the invite plus the practice.</summary>
public class PracticeUserInviteEditModel : UserInviteModel
{
    public PracticeSummaryModel Practice { get; set; }
}

/// <summary>The practice-user invite as sent to the server.</summary>
public class PracticeUserInviteModel
{
    public Guid PracticeId { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Email { get; set; }

    public string? Message { get; set; }

    public bool IsAdmin { get; set; }
}
