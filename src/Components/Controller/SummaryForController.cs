/*
 * Renders a controller's summary as its serial number inside a custom element; a null Value leaves
 * the element empty because of the null-conditional access.
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Controller;

[Authorize]
public class SummaryForController
	: SummaryFor<ControllerModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "summary-for-controller");
		builder.AddContent(1, Value?.SerialNumber);
		builder.CloseElement();
	}
}
