/*
 * Wraps the nullable date editor in a container and adds a Clear button while a date is set. The
 * date and time flags and the value pass straight to the inner editor, whose changes go directly
 * to this component's ValueChanged callback. Clearing sets Value to null, raises ValueChanged with
 * null and rerenders, which removes the button.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
	[ExplicitOnly]
    public class SyritecEditorForNullableDate : EditorFor<DateTime?>
    {
		[Parameter]
		public bool WithDate { get; set; }
		[Parameter]
		public bool WithTime { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "syritec-editor-for-nullable-date");
			builder.OpenComponent<EditorForNullableDate>(1);
			builder.AddAttribute(2, "WithDate", WithDate);
			builder.AddAttribute(3, "WithTime", WithTime);
			builder.AddAttribute(4, "Value", Value);
			builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, ValueChanged));
			builder.CloseComponent();
			// No button for an empty value, since there is nothing to clear.
			if (Value.HasValue)
			{
				builder.OpenElement(6, "clear-date-button");
				builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
				builder.OpenElement(8, "i");
				builder.AddAttribute(9, "class", SyritecIconConstants.Clear);
				builder.CloseElement();
				builder.AddMarkupContent(10, "Clear");
				builder.CloseElement();
			}
			builder.CloseElement();
		}

		private void Clear()
		{
			Value = null;

			ValueChanged.InvokeAsync(Value);
			StateHasChanged();
		}
	}
}
