/*
 * Sets the admin section's shared defaults and its layout. The empty _Imports component carries
 * the authorization and AdminPageLayout attributes. AdminPageLayout nests inside the main data
 * viewer layout and renders a sidebar built from the static NavSections table beside the routed
 * page body.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin
{
    [Authorize]
    [Layout(typeof(AdminPageLayout))]
    public class _Imports : ComponentBase
    {
    }

    [Authorize]
    [Layout(typeof(SyriTecDataViewerLayout))]
    public class AdminPageLayout : LayoutComponentBase
    {
        /// <summary>
        /// Each entry pairs a heading with its links, in display order. Adding a page needs only a
        /// new tuple holding its route, its Font Awesome icon name and its label.
        /// </summary>
        private static readonly (string Heading, (string Href, string Icon, string Text)[] Links)[] NavSections =
        {
            ("Users", new[]
            {
                ("/syritec/settings/users", "fa-circle-user", "SyriTec Users"),
                ("/syritec/settings/practiceusers", "fa-hospital-user", "Practice Users"),
            }),
            ("Report Config", new[]
            {
                ("/syritec/settings/parameters", "fa-clipboard-list-check", "Parameters"),
                ("/syritec/settings/reportsettings", "fa-sliders", "Report Settings"),
                ("/syritec/settings/plots", "fa-chart-line", "Plots"),
                ("/syritec/settings/reportalarms", "fa-alarm-clock", "Report Alarms"),
            }),
            ("Data Settings", new[]
            {
                ("/syritec/settings/dataseries", "fa-tilde", "Data Series"),
                ("/syritec/settings/units", "fa-ruler-vertical", "Units"),
                ("/syritec/settings/settings", "fa-sliders", "Controller Settings"),
                ("/syritec/settings/alarms", "fa-alarm-clock", "Alarms"),
            }),
            ("Logs", new[]
            {
                ("/syritec/settings/indexexceptions", "fa-bug", "Exceptions"),
            }),
        };

        /// <summary>
        /// Sequence numbers repeat on every loop pass, which Blazor allows because they mark
        /// positions in source, not individual instances.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.OpenElement(1, "aside");
            builder.OpenElement(2, "nav");
            foreach (var section in NavSections)
            {
                builder.OpenElement(3, "sub-nav");
                builder.OpenElement(4, "nav-heading");
                builder.AddContent(5, section.Heading);
                builder.CloseElement();
                foreach (var link in section.Links)
                {
                    // NavLink marks itself active when the current URL matches its href.
                    builder.OpenComponent<NavLink>(6);
                    builder.AddAttribute(7, "href", link.Href);
                    // Icon and Text go in as raw markup rather than encoded text. For the first
                    // table entry this yields <i class="fa-regular fa-circle-user"></i> SyriTec
                    // Users.
                    builder.AddAttribute(8, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddMarkupContent(9, $"<i class=\"fa-regular {link.Icon}\"></i> {link.Text}")));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            // These closes end the nav and then the aside, before the article that holds the page
            // body.
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "article");
            builder.AddContent(11, Body);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
