/*
 * Renders the edit form for a practice model inside an editor-for-practice element. It has a text
 * editor for Name and a time-zone selector for TimeZoneId, each wrapped in a labelled FormField
 * with a validation message under it. Each child receives three things: the current property
 * value, a callback that writes the new value straight back onto the object held in Value, and an
 * expression naming that same property.
 */
using System;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Practice
{
	[Authorize]
	public class EditorForPracticeEditRetrieveModel : Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<PracticeEditRetrieveModel>
	{
		/// <summary>
		/// Reads base.Value on every render, so Value must be set before the first render; a null
		/// Value throws a NullReferenceException at the first property access. The integer
		/// arguments are sequence numbers tied to each position, so the renderer can match frames
		/// between renders.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "editor-for-practice");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(1);
			__builder.AddAttribute(2, "Label", "Name");
			__builder.AddAttribute(3, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(4);
			__builder2.AddAttribute(5, "Value", base.Value.Name);
			// An edit is only assigned onto Value.Name; this editor's own ValueChanged is not
			// raised, so nothing outside sees the change except through the Value object itself.
			__builder2.AddAttribute(6, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.Name = __value, base.Value.Name)));
			__builder2.AddAttribute(7, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.Name));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(8, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(9);
			// Takes the same property expression as ValueExpression above, so the message and the
			// editor refer to the same field.
			__builder2.AddAttribute(10, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.Name));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(11, "\r\n\r\n\t");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(12);
			__builder.AddAttribute(13, "Label", "Time Zone");
			__builder.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<SyriTec.DataViewer.Web.UI.Components.TimeZone.SelectForDateTimeZoneId>(15);
			// TypeCheck<string> only pins the attribute to string through its type parameter; the
			// value is passed through unchanged.
			__builder2.AddAttribute(16, "Value", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(base.Value.TimeZoneId)));
			__builder2.AddAttribute(17, "ValueChanged", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.TimeZoneId = __value, base.Value.TimeZoneId)))));
			__builder2.AddAttribute(18, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<string>>>(() => Value.TimeZoneId));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(19, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(20);
			__builder2.AddAttribute(21, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.TimeZoneId));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.CloseElement();
		}
	}
}
