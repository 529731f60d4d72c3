// Stand-in for Breezer.Web.UI (not served here): user avatars (initials on a per-user colour), cached per user.
using System.Collections.Concurrent;
using System.Net;
using Breezer.Web.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Avatars;

/// <summary>Builds each user's avatar image once: an SVG data URL with the user's initials.</summary>
public class UserAvatarCache
{
    private static readonly string[] Colours = ["#1abc9c", "#3498db", "#9b59b6", "#e67e22", "#e74c3c", "#16a085", "#2980b9", "#8e44ad", "#d35400", "#2c3e50"];
    private readonly ConcurrentDictionary<string, string> _avatars = new();

    public Task<string> GetUserAvatar(UserInfoModel user) =>
        Task.FromResult(user == null ? null : _avatars.GetOrAdd($"{user.Id}|{user.FirstName}|{user.LastName}", _ => Build(user)));

    public static string Initials(UserInfoModel user)
    {
        var initials = $"{First(user?.FirstName)}{First(user?.LastName)}";
        return initials.Length > 0 ? initials.ToUpperInvariant() : First(user?.Email).ToUpperInvariant();
    }

    private static string First(string s) => string.IsNullOrWhiteSpace(s) ? "" : s.Trim()[..1];

    private static string Build(UserInfoModel user)
    {
        var key = user.Id != Guid.Empty ? user.Id.ToString() : user.Email ?? Initials(user);
        var colour = Colours[(int)((uint)StableHash(key) % Colours.Length)];
        var svg = $"<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 40 40'><circle cx='20' cy='20' r='20' fill='{colour}'/>"
            + $"<text x='20' y='25' font-family='sans-serif' font-size='15' fill='#fff' text-anchor='middle'>{WebUtility.HtmlEncode(Initials(user))}</text></svg>";
        return "data:image/svg+xml;charset=utf-8," + Uri.EscapeDataString(svg);
    }

    private static int StableHash(string s)
    {
        var hash = 17;
        foreach (var c in s)
            hash = unchecked(hash * 31 + c);
        return hash;
    }
}

public class UserAvatar : ComponentBase
{
    private string _image;

    [Inject] private UserAvatarCache Cache { get; set; }

    [Parameter] public UserInfoModel UserInfo { get; set; }

    protected override async Task OnParametersSetAsync() => _image = await Cache.GetUserAvatar(UserInfo);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "user-avatar");
        if (_image != null)
        {
            builder.OpenElement(1, "img");
            builder.AddAttribute(2, "src", _image);
            builder.AddAttribute(3, "alt", UserAvatarCache.Initials(UserInfo));
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

/// <summary>The placeholder avatar shown while no user is loaded.</summary>
public class Avatar : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        builder.AddMarkupContent(0, "<user-avatar class=\"placeholder\"><i class=\"fa-solid fa-user\"></i></user-avatar>");
}
