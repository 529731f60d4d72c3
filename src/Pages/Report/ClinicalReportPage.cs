/*
 * Renders ClinicalReport as the child content of CascadingReportTimeZoneState, so the report and
 * its descendants can receive the time-zone state that wrapper cascades.
 */
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

/// <summary>The "/Report" route: the clinical report inside the report time-zone cascade it expects.</summary>
[Authorize]
[Route("/Report")]
public class ClinicalReportPage : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<CascadingReportTimeZoneState>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 =>
		{
			__builder2.OpenComponent<ClinicalReport>(2);
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
