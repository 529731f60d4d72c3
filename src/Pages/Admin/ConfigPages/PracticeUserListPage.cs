#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering the practice user list.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/practiceusers'.
/// </summary>
[Route("/syritec/settings/practiceusers")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class PracticeUserListPage : ComponentBase
{
	/// <summary>
	/// Wraps the practice user list in the same breezer-page element and br-list class as the staff
	/// list page.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "breezer-page");
		__builder.AddAttribute(1, "class", "br-list");
		__builder.OpenComponent<SyriTec.DataViewer.Web.UI.Components.Users.PracticeUserList>(2);
		__builder.CloseComponent();
		__builder.CloseElement();
	}
}
