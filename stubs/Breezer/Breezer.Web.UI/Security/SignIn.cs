// Stand-in for Breezer.Web.UI sign-in (not served here): a cookie sign-in of the user named in configuration (SignIn:Email), and sign-out.
using System.Security.Claims;
using Breezer.Networking.HttpClients;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Authorization.Policy;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Endpoints;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Security;

public interface IBreezerSignoutManager
{
    Task SignOut();
}

/// <summary>Signs out through the host's <c>authentication/logout</c> endpoint (a full page load).</summary>
public class BreezerSignoutManager : IBreezerSignoutManager
{
    private readonly NavigationManager _navigation;

    public BreezerSignoutManager(NavigationManager navigation) => _navigation = navigation;

    public Task SignOut()
    {
        _navigation.NavigateTo("authentication/logout", forceLoad: true);
        return Task.CompletedTask;
    }
}

public interface IAccessTicketService
{
    /// <summary>A short-lived ticket that authorises a browser navigation (e.g. a download URL) as the signed-in user.</summary>
    Task<string> GenerateAccessTicket();
}

/// <summary>Gets the ticket from the API: GET <c>api/AccessTicket/Generate</c> (a JSON string).</summary>
public class AccessTicketService : IAccessTicketService
{
    private readonly ApiHttpClient _api;

    public AccessTicketService(ApiHttpClient api) => _api = api;

    public async Task<string> GenerateAccessTicket()
    {
        using var response = await _api.Client.GetAsync("api/AccessTicket/Generate");
        var body = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
            throw new HttpRequestException(body, null, response.StatusCode);
        return string.IsNullOrEmpty(body) ? null : System.Text.Json.JsonSerializer.Deserialize<string>(body);
    }
}

public static class BreezerSignInExtensions
{
    public const string LoginPath = "/authentication/login";
    public const string LogoutPath = "/authentication/logout";

    /// <summary>
    /// Cookie authentication, authorization and the cascading authentication state. Pages marked [Authorize] are
    /// still rendered for visitors who are not signed in (the router then shows its NotAuthorized content), so the
    /// shell with its "Sign in" button appears instead of a forced sign-in.
    /// </summary>
    public static IServiceCollection AddBreezerSignIn(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
            .AddCookie(options =>
            {
                options.LoginPath = LoginPath;
                options.LogoutPath = LogoutPath;
                options.Cookie.Name = "breezer.signin";
            });
        services.AddAuthorization();
        services.AddCascadingAuthenticationState();
        services.AddHttpContextAccessor();
        services.AddSingleton<IAuthorizationMiddlewareResultHandler, ShellAuthorizationResultHandler>();
        return services;
    }

    /// <summary>
    /// <c>authentication/login</c> signs in the user named by SignIn:Email (SignIn:FirstName and SignIn:LastName as
    /// name claims) and returns to <c>returnUrl</c> or <c>/</c>; <c>authentication/logout</c> signs out and returns to <c>/</c>.
    /// </summary>
    public static IEndpointRouteBuilder MapBreezerSignIn(this IEndpointRouteBuilder endpoints)
    {
        endpoints.MapGet(LoginPath, async (HttpContext context, IConfiguration configuration, string? returnUrl) =>
        {
            var email = configuration["SignIn:Email"];
            if (string.IsNullOrWhiteSpace(email))
                return Results.Problem("SignIn:Email is not configured.");
            var claims = new List<Claim> { new(ClaimTypes.NameIdentifier, email), new(ClaimTypes.Name, email), new(ClaimTypes.Email, email) };
            if (configuration["SignIn:FirstName"] is { Length: > 0 } first)
                claims.Add(new Claim(ClaimTypes.GivenName, first));
            if (configuration["SignIn:LastName"] is { Length: > 0 } last)
                claims.Add(new Claim(ClaimTypes.Surname, last));
            var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme));
            await context.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal);
            return Results.LocalRedirect(IsLocal(returnUrl) ? returnUrl : "/");
        }).AllowAnonymous();
        endpoints.MapGet(LogoutPath, async (HttpContext context) =>
        {
            await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return Results.LocalRedirect("/");
        }).AllowAnonymous();
        return endpoints;
    }

    private static bool IsLocal(string? url) =>
        !string.IsNullOrEmpty(url) && url.StartsWith('/') && !url.StartsWith("//") && !url.StartsWith("/\\");

    /// <summary>Lets an unauthenticated request to a component page through, so the page shows its not-authorized content.</summary>
    private sealed class ShellAuthorizationResultHandler : IAuthorizationMiddlewareResultHandler
    {
        private readonly AuthorizationMiddlewareResultHandler _default = new();

        public Task HandleAsync(RequestDelegate next, HttpContext context, AuthorizationPolicy policy, PolicyAuthorizationResult authorizeResult) =>
            authorizeResult.Challenged && context.GetEndpoint()?.Metadata.GetMetadata<ComponentTypeMetadata>() != null
                ? next(context)
                : _default.HandleAsync(next, context, policy, authorizeResult);
    }
}
