#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering <see cref="SyritecListPage{TListModel,TFilterModel}"/> 
/// targeting the <see cref="StandardUnitListModel"/> model type.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/units'.
/// </summary>
[Route("/syritec/settings/units")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class UnitsConfigPage : ComponentBase
{
	/// <summary>
	/// Same generic list page, typed to standard unit list and filter models.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Swapping either type argument changes which unit records and filters the page works
		// with.
		__builder.OpenComponent<SyritecListPage<SyriTec.DataViewer.Web.Shared.Models.StandardUnitListModel, SyriTec.DataViewer.Web.Shared.Models.StandardUnitFilterModel>>(0);
		__builder.AddAttribute(1, "LargeTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.CloseComponent();
	}
}
