/*
 * Renders the signed-in account popup: the trigger shows the user's avatar, and the dropdown holds
 * profile links, a user card and a sign-out button. The user model is fetched once from the
 * provider at initialization and replaced on every UserContextChanged event, and each of these is
 * followed by a re-render. With no model, the trigger shows a plain avatar and the dropdown offers
 * only sign-out. The event subscription is dropped in Dispose.
 */
using SyriTec.DataViewer.Web.UI.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Authorization;
using Breezer.Networking;
using Breezer.Web.Shared.Models.Users;
using Breezer.Web.UI.Popup;
using Breezer.Web.UI.Security;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Avatars;
using BlazorPro.BlazorSize;

namespace SyriTec.DataViewer.Web.UI.Components.Accounts;

[Authorize]
public class AccountWidgetAuthorized : ComponentBase, IDisposable
{
    /// <summary>
    /// Null until the provider returns a model or raises a change. Every branch in the render tree
    /// checks it to choose between the user view and the fallback.
    /// </summary>
    private DataViewerUserContextModel? _user;

    [Inject] private WebUrlHelper _webUrlHelper { get; set; } = default!;
    [Inject] private IBreezerSignoutManager _breezerSignoutManager { get; set; } = default!;
    [Inject] private UserContextModelProvider _userContextModelProvider { get; set; } = default!;
    [Inject] private NavigationManager _navigationManager { get; set; } = default!;

    /// <summary>
    /// Sequence numbers passed to the builder are fixed literals so the renderer can match frames
    /// between renders; renumbering or reusing them changes how updates are diffed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PopupControl>(0);
        builder.AddAttribute(1, nameof(PopupControl.Position), (object?)(PopupPosition?)PopupPosition.BottomLeft);
        builder.AddAttribute(2, nameof(PopupControl.Trigger),
            (RenderFragment<bool>)(context => triggerBuilder =>
            {
                triggerBuilder.OpenElement(3, "div");
                triggerBuilder.AddAttribute(4, "class", "popup-trigger");
                triggerBuilder.AddAttribute(5, "b-zmqaepm18h");

                if (_user != null)
                {
                    triggerBuilder.OpenComponent<UserAvatar>(6);
                    triggerBuilder.AddAttribute(7, nameof(UserAvatar.UserInfo), (object?)_user?.User);
                    triggerBuilder.CloseComponent();
                }
                else
                {
                    triggerBuilder.OpenComponent<Avatar>(8);
                    triggerBuilder.CloseComponent();
                }

                triggerBuilder.CloseElement();
            })
        );
        builder.AddAttribute(9, nameof(PopupControl.Content),
            (RenderFragment<PopupControl>)(context => contentBuilder =>
            {
                contentBuilder.OpenElement(10, "div");
                contentBuilder.AddAttribute(11, "class", "account-dropdown");
                contentBuilder.AddAttribute(12, "b-zmqaepm18h");

                if (_user != null)
                {
                    contentBuilder.AddMarkupContent(13,
                        "<a href=\"/user/settings\" b-zmqaepm18h>My Profile</a>\r\n                ");
                    // The settings link is left out on screens up to 767.98px wide, and otherwise
                    // shown only when IsSyritecUser is true.
                    contentBuilder.OpenComponent<MediaQuery>(14);
                    contentBuilder.AddAttribute(15, nameof(MediaQuery.Media),
                        (object?)"(max-width: 767.98px)");
                    contentBuilder.AddAttribute(16, nameof(MediaQuery.Unmatched),
                        (RenderFragment)(unmatchedBuilder =>
                        {
                            if (_user.IsSyritecUser)
                            {
                                unmatchedBuilder.AddMarkupContent(17,
                                    "<a href=\"/syritec/settings/users\" b-zmqaepm18h>SyriTec Settings</a>");
                            }
                        }));
                    contentBuilder.CloseComponent();
                    contentBuilder.AddMarkupContent(18,
                        "\r\n\t\t\t\t<hr b-zmqaepm18h>\r\n                ");
                    contentBuilder.OpenComponent<UserCard>(19);
                    contentBuilder.AddAttribute(20, nameof(UserCard.UserInfo),
                        (object?)_user.User);
                    contentBuilder.CloseComponent();
                }

                // The element names here are custom tags. The three CloseElement calls at the end
                // close the button, this actions element and the outer account-dropdown div, in
                // that order.
                contentBuilder.OpenElement(21, "account-card-actions");
                contentBuilder.AddAttribute(22, "b-zmqaepm18h");
                contentBuilder.OpenElement(23, "button");
                contentBuilder.AddAttribute(24, "class", "sign-out");
                // Creating the callback with this as receiver makes the component re-render after
                // the sign-out task completes.
                contentBuilder.AddAttribute(25, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_BeginSignOut));
                contentBuilder.AddAttribute(26, "b-zmqaepm18h");
                contentBuilder.AddMarkupContent(27,
                    "<i class=\"fa-solid fa-right-from-bracket\" b-zmqaepm18h></i> Sign out");
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
            })
        );
        builder.CloseComponent();
    }

    /// <summary>
    /// Subscribing before the await means changes raised at any point after this line reach
    /// UserContextChanged. The explicit StateHasChanged re-renders once the fetched model is
    /// stored.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _userContextModelProvider.UserContextChanged += UserContextChanged;

        if (_user is null)
        {
            _user = await _userContextModelProvider.GetAsync();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Replaces the model wholesale, including with null, and re-renders so the avatar and dropdown
    /// match the provider's latest state.
    /// </summary>
    private void UserContextChanged(object? sender, DataViewerUserContextModel? model)
    {
        _user = model;
        StateHasChanged();
    }

    private async Task OnClick_BeginSignOut()
    {
        await _breezerSignoutManager.SignOut();
    }

    /// <summary>
    /// Removes the handler added in OnInitializedAsync so the provider stops holding and calling
    /// into this component after it is torn down.
    /// </summary>
    public void Dispose()
    {
        if (_userContextModelProvider is not null)
            _userContextModelProvider.UserContextChanged -= UserContextChanged;
    }
}
