/*
 * Renders one allocation row as a grid list item. The row shows the controller when enabled, then
 * the practice, the date assigned and the date removed, followed by icon-only row actions. The
 * base EntityListItem is cascaded so nested components can read it. Hovering toggles
 * _focusPrimaryAction, which is passed to the actions, and clicking the row runs the base
 * OnClick_Item.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Blazored.Modal;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components.Forms.SummaryFor;

namespace SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;

[Authorize]
public class PracticeControllerAllocationListItem : ListItem<PracticeControllerAllocationModel>
{
	[Parameter]
	public bool ShowController { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Wrapping the content in CascadingValue makes Item available to every summary and action
		// component rendered inside it.
		builder.OpenComponent<CascadingValue<EntityListItem<PracticeControllerAllocationModel>>>(0);
		builder.AddAttribute(1, "Value", Item);
		builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderItem);
		builder.CloseComponent();
	}

	private void RenderItem(RenderTreeBuilder builder)
	{
		builder.OpenElement(3, "list-item");
		builder.AddAttribute(4, "item-type", ListItemMode.Grid.ToString().cssformat());
		builder.AddAttribute(5, "has-action", HasClickEvent);
		builder.AddAttribute(6, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOver));
		builder.AddAttribute(7, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOut));
		builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));

		// This must agree with the grid header in PracticeControllerAllocationListItems, which
		// drops the Controller column under the same flag; otherwise cells shift out of line with
		// their headers.
		if (ShowController)
		{
			builder.OpenComponent<SummaryFor<ControllerModel>>(9);
			builder.AddAttribute(10, "Value", Item.Model.Controller);
			builder.CloseComponent();
		}

		builder.OpenComponent<SummaryFor<PracticeSummaryModel>>(11);
		builder.AddAttribute(12, "Value", Item.Model.Practice);
		builder.CloseComponent();

		builder.OpenComponent<SummaryFor<DateTime>>(14);
		builder.AddAttribute(15, "Value", Item.Model.DateAssigned);
		builder.CloseComponent();

		builder.OpenComponent<SummaryFor<DateTime?>>(17);
		builder.AddAttribute(18, "Value", Item.Model.DateRemoved);
		builder.CloseComponent();

		builder.OpenElement(20, "item-actions-container");
		// Stopping propagation keeps hovers and clicks on the action buttons from also reaching
		// the row's own hover and click handlers.
		builder.AddEventStopPropagationAttribute(21, "onmouseover", true);
		builder.AddEventStopPropagationAttribute(22, "onclick", true);
		builder.OpenComponent<ListItemActions<PracticeControllerAllocationModel>>(23);
		builder.AddAttribute(24, "Model", Item.Model);
		builder.AddAttribute(25, "IconOnly", true);
		builder.AddAttribute(26, "FocusPrimaryAction", _focusPrimaryAction);
		// Keying by the model makes the actions component be recreated rather than reused when the
		// row's model instance changes.
		builder.SetKey(Item.Model);
		builder.CloseComponent();
		builder.CloseElement();

		builder.CloseElement();
	}

	/// <summary>
	/// Each handler only sets the field; the re-render that follows the event passes the new value
	/// to FocusPrimaryAction.
	/// </summary>
	private void OnMouseOver() => _focusPrimaryAction = true;
	private void OnMouseOut() => _focusPrimaryAction = false;
}
