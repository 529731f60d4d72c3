#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering <see cref="SyritecListPage{TListModel,TFilterModel}"/> 
/// targeting the <see cref="AlarmMappingListModel"/> model type.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/alarms'.
/// </summary>
[Route("/syritec/settings/alarms")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class AlarmMappingListPage : ComponentBase
{
	/// <summary>
	/// Sequence numbers 0 and 1 are fixed per call site, which lets the renderer diff frames across
	/// renders.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The list and filter model types decide which alarm mapping records the generic list page
		// loads and filters.
		__builder.OpenComponent<SyritecListPage<SyriTec.DataViewer.Web.Shared.Models.AlarmMappingListModel, SyriTec.DataViewer.Web.Shared.Models.AlarmMappingFilterModel>>(0);
		// LargeTitle is passed as false so the list page uses its smaller heading.
		__builder.AddAttribute(1, "LargeTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.CloseComponent();
	}
}
