/*
 * Opens modals for inviting users, one for a practice user that can be preset to a practice and
 * one for an internal user. Each method builds ModalParameters, shows its modal through the
 * injected modal service, waits for it to close and returns the result's bool value.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using SyriTec.DataViewer.Web.UI.ApiClient;
using SyriTec.DataViewer.Web.UI.Pages.User;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching User Invite modals.
/// </summary>
public class UserInviteService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;
    [Inject] public PracticeApiClient _practiceClient { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for inviting a practice user.
    /// </summary>
    public async Task<bool> InvitePracticeUser(Guid? defaultPracticeId = null)
    {
        var modalParameters = new ModalParameters();

        var inviteModel = new PracticeUserInviteEditModel();
        var practiceName = "Practice";

        // With a practice id, the invite model is preset to that practice, the title uses the
        // practice's fetched name and AllowEditPractice is false. Without one, the title says
        // "Practice" and the practice stays editable.
        if (defaultPracticeId.HasValue)
        {
            // Only Id is filled on the summary model; its other fields keep their defaults.
            inviteModel.Practice = new PracticeSummaryModel { Id = defaultPracticeId.Value };

            // This API call runs before the modal opens, so if it throws, no modal is shown.
            practiceName = (await _practiceClient.Get(defaultPracticeId.Value)).Name;
        }

        modalParameters.Add("InviteModel", inviteModel);
        modalParameters.Add("AllowEditPractice", !defaultPracticeId.HasValue);

        var result = await _modalService.Show<InvitePracticeUser>($"Invite User to {practiceName}", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Launches the modal for inviting an internal user.
    /// </summary>
    public async Task<bool> InviteInternalUser()
    {
        var modalParameters = new ModalParameters();

        modalParameters.Add("InviteModel", new UserInviteModel());

        var result = await _modalService.Show<InviteSyritecUser>($"Invite SyriTec User", modalParameters).Result;

        return result.GetBoolResult();
    }
}
