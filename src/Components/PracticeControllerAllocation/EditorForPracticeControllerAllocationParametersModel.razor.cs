/*
 * Builds the edit form for a practice-to-controller allocation. A practice picker is always shown,
 * and a controller picker appears only when EditController is set. Each picker is a nested
 * EditorFor bound two-way to one property of Value through Value, ValueChanged and
 * ValueExpression. A ValidationMessage aimed at the same property follows each picker, so errors
 * for that field appear beneath it.
 */
using System.Linq.Expressions;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;

[Authorize]
public class EditorForPracticeControllerAllocationParametersModel : EditorFor<PracticeControllerAllocationParametersModel>
{
	/// <summary>
	/// When false, no controller field is rendered, so Value.Controller keeps whatever it already
	/// holds and cannot be changed through this form.
	/// </summary>
	[Parameter]
	public bool EditController { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		if (EditController)
		{
			builder.OpenComponent<FormField>(0);
			builder.AddAttribute(1, "Label", "Controller");
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<EditorFor<ControllerModel>>(3);
				content.AddAttribute(4, "Value", Value.Controller);
				// The callback writes the chosen model straight into Value, changing the shared
				// parameters object in place.
				content.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<ControllerModel>(this, value => Value.Controller = value));
				// ValueExpression tells the edit context which property is bound. The For
				// expression below must name the same property, or the validation messages will
				// not line up with the field.
				content.AddAttribute(6, "ValueExpression", (Expression<Func<ControllerModel>>)(() => Value.Controller));
				content.CloseComponent();

				content.OpenComponent<ValidationMessage<ControllerModel>>(8);
				content.AddAttribute(9, "For", (Expression<Func<ControllerModel>>)(() => Value.Controller));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}

		builder.OpenComponent<FormField>(10);
		builder.AddAttribute(11, "Label", "Practice");
		builder.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EditorFor<PracticeSummaryModel>>(13);
			content.AddAttribute(14, "Value", Value.Practice);
			// The practice binding follows the same three-part pattern as the controller above,
			// writing the selection back into Value.Practice.
			content.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<PracticeSummaryModel>(this, value => Value.Practice = value));
			content.AddAttribute(16, "ValueExpression", (Expression<Func<PracticeSummaryModel>>)(() => Value.Practice));
			content.CloseComponent();

			content.OpenComponent<ValidationMessage<PracticeSummaryModel>>(18);
			content.AddAttribute(19, "For", (Expression<Func<PracticeSummaryModel>>)(() => Value.Practice));
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
