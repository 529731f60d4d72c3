#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering <see cref="SyritecListPage{TListModel,TFilterModel}"/> 
/// targeting the <see cref="SettingMappingListModel"/> model type.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/settings'.
/// </summary>
[Route("/syritec/settings/settings")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class SettingsMappingListPage : ComponentBase
{
	/// <summary>
	/// Same generic list page, typed to setting mapping list and filter models.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Swapping either type argument changes which setting mapping records and filters the page
		// works with.
		__builder.OpenComponent<SyritecListPage<SyriTec.DataViewer.Web.Shared.Models.SettingMappingListModel, SyriTec.DataViewer.Web.Shared.Models.SettingMappingFilterModel>>(0);
		__builder.AddAttribute(1, "LargeTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.CloseComponent();
	}
}
