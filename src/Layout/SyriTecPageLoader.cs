/*
 * Draws the page loader as a single fixed block with a logo image inside an app-loading div, in
 * place of the base PageLoader's own output.
 */
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components.Loaders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Layout;

#pragma warning disable CS0618
[Authorize]
public class SyriTecPageLoader : PageLoader
{
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The markup is one static frame at sequence 0, so it is the same on every render.
		__builder.AddMarkupContent(0, "<div class=\"app-loading\"><img src=\"/logo-transparent.png\"></div>");
	}
}
#pragma warning restore CS0618
