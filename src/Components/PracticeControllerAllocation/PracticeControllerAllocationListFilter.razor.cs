/*
 * Renders the filter form for the allocation list, whose only input is an optional controller
 * picker. Submitting the form runs the base OnClick_Search. Picking a controller stores it in the
 * shared data source's filter and searches immediately, so the list reloads without an explicit
 * submit.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components.Forms;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;

[Authorize]
public class PracticeControllerAllocationListFilter : ListFilter<PracticeControllerAllocationFilterModel>
{
	[Parameter]
	public bool AllowControllerSelect { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "list-filter");
		builder.AddAttribute(1, "breezer-list-filter");
		builder.OpenElement(3, "form");
		builder.AddAttribute(4, "breezer-list-filter", "");
		builder.AddAttribute(5, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnClick_Search));

		// Hidden when the parent list is pinned to one controller.
		if (AllowControllerSelect)
		{
			builder.OpenComponent<FormFieldFor<ControllerModel>>(7);
			builder.AddAttribute(8, "FilterField", true);
			builder.AddAttribute(9, "Value", DataSource.Filter.Controller);
			builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<ControllerModel>(this, OnPracticeChanged));
			builder.CloseComponent();
		}

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Receives the chosen ControllerModel and writes it into the filter before calling
	/// OnClick_Search, so the search runs with the new value.
	/// </summary>
	private async Task OnPracticeChanged(ControllerModel practice)
	{
		DataSource.Filter.Controller = practice;

		await OnClick_Search();

		return;
	}
}
