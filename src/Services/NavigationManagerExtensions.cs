/*
 * Reads the controller Guid from the current URL and swaps it for another one. The page stays on
 * the same route while the route's context changes.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Services;

public static class NavigationManagerExtensions
{
    public static Guid? GetControllerContext(this NavigationManager nav)
    {
        // Takes the segment after "controller/" or "QuickGrapher/" (any case); only values that
        // parse as a Guid count, otherwise null.
        Match match = Regex.Match(nav.Uri, @"(?i)(?:controller|QuickGrapher)\/([\w-]+)");
        if (match.Success && Guid.TryParse(match.Groups[1].Value, out Guid context))
            return context;
        return null;
    }

    /// <summary>
    /// Navigates only when the URL already holds a parsable context that differs from the new one.
    /// Without a context, nothing happens.
    /// </summary>
    public static void UpdateRouteContext(this NavigationManager nav, Guid newContext)
    {
        Guid? previousContext = GetControllerContext(nav);
        if (newContext != previousContext && previousContext != null)
        {
            // The previous Guid is written in lowercase hyphenated form, so the replacement only
            // matches that spelling in the URL.
            string newUrl = new Uri(nav.Uri).PathAndQuery.Replace(previousContext.ToString(), newContext.ToString());
            // No forced reload, and a new history entry rather than replacing the current one.
            nav.NavigateTo(newUrl, false, false);
        }
    }
}
