/*
 * Shows the current user's account area: an AuthorizeView renders AccountWidgetAuthorized when the
 * authentication state is authorized, and otherwise renders a "Sign in" button. Clicking that
 * button calls OnClick_SignIn, which uses the injected NavigationManager to go to the relative
 * "authentication/login" route.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace SyriTec.DataViewer.Web.UI.Components.Accounts;

[Authorize]
public class AccountWidget : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AuthorizeView>(0);
        builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => authorizedBuilder =>
        {
            authorizedBuilder.OpenComponent<AccountWidgetAuthorized>(0);
            authorizedBuilder.CloseComponent();
        }));
        builder.AddAttribute(2, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
        {
            notAuthorizedBuilder.OpenElement(0, "button");
            notAuthorizedBuilder.AddAttribute(1, "class", "secondary");
            // Creating the callback with this as receiver makes the component re-render after
            // OnClick_SignIn runs, as with any Blazor event handler bound to a component.
            notAuthorizedBuilder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_SignIn));
            notAuthorizedBuilder.AddContent(3, "Sign in");
            notAuthorizedBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }

    [Inject] public required NavigationManager _navigationManager { private get; set; }
    public void OnClick_SignIn() => _navigationManager.NavigateTo("authentication/login");

    public AccountWidget() { }
}
