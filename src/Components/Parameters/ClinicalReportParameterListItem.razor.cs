/*
 * Adds a flag for showing the practice, and builds hover text naming the series that supplies a
 * parameter's default value.
 */
using SyriTec.DataViewer.Common.Models;
using Breezer.Web.UI.Interop;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Parameters;

[Authorize]
public partial class ClinicalReportParameterListItem
{
	[Parameter]
	public bool ShowPractice { get; set; }

	private string GetHoverText()
	{
		return "Default value from " + Item.Model.Series.Name;
	}
}
