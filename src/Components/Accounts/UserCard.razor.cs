/*
 * Renders a card with the user's avatar and their first and last name joined by a single space;
 * the account popup passes the current user model in.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.Shared.Models.Users;
using Breezer.Web.UI.Components.Avatars;

namespace SyriTec.DataViewer.Web.UI.Components.Accounts;

[Authorize]
public class UserCard : ComponentBase
{
    /// <summary>
    /// Must be set by the parent before rendering, because the render reads FirstName and LastName
    /// from it directly with no null check.
    /// </summary>
    [Parameter]
    public UserInfoModel UserInfo { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "user-card");
        builder.AddAttribute(2, "b-wymd43ij4i");
        builder.OpenComponent<UserAvatar>(3);
        builder.AddAttribute(4, nameof(UserAvatar.UserInfo), (object?)UserInfo);
        builder.CloseComponent();
        builder.AddMarkupContent(5, "\r\n    ");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "account-card-info");
        builder.AddAttribute(8, "b-wymd43ij4i");
        // The name sits in a custom name element with class title, nested inside the
        // account-card-info div.
        builder.OpenElement(9, "name");
        builder.AddAttribute(10, "class", "title");
        builder.AddAttribute(11, "b-wymd43ij4i");
        builder.AddContent(12, UserInfo.FirstName);
        builder.AddContent(13, " ");
        builder.AddContent(14, UserInfo.LastName);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
