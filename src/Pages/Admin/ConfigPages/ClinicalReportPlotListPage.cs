#nullable enable
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

/// <summary>
/// <see cref="ComponentBase"/> for rendering <see cref="SyritecListPage{TListModel,TFilterModel}"/> 
/// targeting the <see cref="ClinicalReportPlotListModel"/> model type.
/// <br/>
/// A <see cref="RouteAttribute"/> attribute is applied to configure the component's route
/// to '/syritec/settings/plots'.
/// </summary>
[Route("/syritec/settings/plots")]
[Layout(typeof(AdminPageLayout))]
[Authorize]
public class ClinicalReportPlotListPage : ComponentBase
{
	/// <summary>
	/// Same generic list page as the other settings pages, typed to report plot list and filter
	/// models.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Swapping either type argument changes which plot records and filters the page works
		// with.
		__builder.OpenComponent<SyritecListPage<SyriTec.DataViewer.Web.Shared.Models.ClinicalReportPlotListModel, SyriTec.DataViewer.Web.Shared.Models.ClinicalReportPlotFilterModel>>(0);
		__builder.AddAttribute(1, "LargeTitle", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
		__builder.CloseComponent();
	}
}
