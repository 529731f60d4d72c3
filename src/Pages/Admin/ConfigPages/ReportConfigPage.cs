#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering the report config page.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/report'.
/// </summary>
[Route("/syritec/settings/report")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class ReportConfigPage : ComponentBase
{
	/// <summary>
	/// Renders only a static heading; the page has no data or child components.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.AddMarkupContent(0, "<h2>Report Config</h2>");
	}
}
