/*
 * Base for invite forms that may show either inside a Blazored modal or as a full page. Subclasses
 * supply SendInvite; the shared submit handler sends, then closes the modal or navigates away.
 */
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using SyriTec.DataViewer.Web.Shared.Services;
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages.User;

public abstract class BaseInvitePage<TInviteModel> : ComponentBase where TInviteModel : UserInviteModel, new()
{
    [CascadingParameter] public BlazoredModalInstance Modal { get; set; }

    [Inject] public NavigationManager _navManager { get; set; }
    [Inject] public IUserInviteWebService _userInviteService { get; set; }

    [Parameter] public TInviteModel InviteModel { get; set; } = new();


    protected abstract Task SendInvite();

    /// <summary>
    /// SendInvite is awaited first, so if it throws, neither the modal close nor the navigation
    /// happens.
    /// </summary>
    protected virtual async Task OnValidSubmit()
    {
        await SendInvite();

        if (Modal != null)
        {
            // Closes with an Ok result carrying true, which the modal's caller can read as
            // success.
            await Modal.CloseAsync(ModalResult.Ok(true));
        }
        else
        {
            // With no cascading modal the form is a standalone page, so it navigates to the site
            // root.
            _navManager.NavigateTo("/", false, false);
        }
    }
}
