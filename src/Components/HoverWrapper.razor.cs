/*
 * Wraps child content in a default-value-wrapper element. When IsDefault is true, which holds
 * unless the parent passes false, the element gets the default class and the content is shown
 * inside a tooltip. The tooltip message is HoverText, or "Default Value" when HoverText is null.
 */
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
    public class DefaultValueWrapper : ComponentBase
    {
		[Parameter]
		public bool IsDefault { get; set; } = true;
		[Parameter]
		public string HoverText { get; set; }
		[Parameter]
		public RenderFragment ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "default-value-wrapper");
			// Non-default wrappers get an empty class attribute rather than none.
			builder.AddAttribute(1, "class", IsDefault ? "default" : "");
			if (IsDefault)
			{
				builder.OpenComponent<WithToolTip>(2);
				builder.AddAttribute(3, "Message", GetMessage());
				builder.AddAttribute(4, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(5, ChildContent)));
				builder.CloseComponent();
			}
			else
			{
				builder.AddContent(6, ChildContent);
			}
			builder.CloseElement();
		}

		private string GetMessage()
		{
			return HoverText ?? "Default Value";
		}
	}
}
