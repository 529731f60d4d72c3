using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

/// <summary>
/// Create/edit report dialog. Like the export dialog, it wraps the editor in the report time-zone
/// cascade.
/// </summary>
[Authorize]
public class ClinicalReportCreateModal : ComponentBase
{
	[Parameter, EditorRequired]
	public required ClinicalReportEditModel Model { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<CascadingReportTimeZoneState>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
		{
			__builder2.OpenComponent<ClinicalReportCreateModalEditor>(2);
			__builder2.AddAttribute(3, "Model", this.Model);
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
