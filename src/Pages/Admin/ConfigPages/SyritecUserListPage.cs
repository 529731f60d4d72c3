#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering the internal staff list.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/users'.
/// </summary>
[Route("/syritec/settings/users")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class SyritecUserListPage : ComponentBase
{
	/// <summary>
	/// The staff list sits inside a breezer-page element with the br-list class, matching the
	/// practice user page.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "breezer-page");
		__builder.AddAttribute(1, "class", "br-list");
		__builder.OpenComponent<SyriTec.DataViewer.Web.UI.Components.Users.InternalStaffList>(2);
		__builder.CloseComponent();
		__builder.CloseElement();
	}
}
