/*
 * Opens the clinical report export editor inside a cascading report time zone state, so the editor
 * and its descendants sit in that time zone scope. The three required parameters are forwarded
 * unchanged to the editor; this component adds no logic of its own.
 */
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.UI.WindowUtilities;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Plotting.PlotCreator;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

#pragma warning disable CS0618
[Authorize]
public class ClinicalReportExportModal : ComponentBase
{
	/// <summary>
	/// EditorRequired marks the parameter as expected by callers, and required forces a value
	/// whenever the component is built with an object initializer.
	/// </summary>
	[Parameter, EditorRequired]
	public required ClinicalReportEditModel ClinicalReportEditModel { get; set; }

	[Parameter, EditorRequired]
	public required List<ClinicalReportPlotData> Plots { get; set; }

	/// <summary>
	/// Passed to the editor as the same set reference this component received.
	/// </summary>
	[Parameter, EditorRequired]
	public required HashSet<DataPlotModel> InitialSelectedPlots { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The time zone state is opened first and the editor is placed in its ChildContent, so the
		// editor renders inside that cascading scope.
		__builder.OpenComponent<CascadingReportTimeZoneState>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
		{
			__builder2.OpenComponent<ClinicalReportExportModalEditor>(2);
			__builder2.AddAttribute(3, "ClinicalReportEditModel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.ClinicalReportEditModel));
			__builder2.AddAttribute(4, "Plots", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.Plots));
			__builder2.AddAttribute(5, "InitialSelectedPlots", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.InitialSelectedPlots));
			__builder2.CloseComponent();
		}));
		__builder.CloseComponent();
	}
}
#pragma warning restore CS0618
