/*
 * Renders a heading row made of an optional icon element, the text and an optional count; it
 * serves both priority headings and individual alarm headings in the dropdown.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class AlarmGroupTitle : ComponentBase
{
	[Parameter] public string IconClass { get; set; } = null!;
	[Parameter] public string Text { get; set; } = null!;
	[Parameter] public int? Count { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "alarm-group");
        builder.AddAttribute(1, "b-sh0hapxmk2");

        // A null IconClass omits the icon element entirely instead of rendering it without a
        // class; an empty string still renders the element.
        if (IconClass != null)
        {
            builder.OpenElement(2, "alarm-group-icon");
            builder.AddAttribute(3, "class", IconClass);
            builder.AddAttribute(4, "b-sh0hapxmk2");
            builder.CloseElement();
        }

        builder.OpenElement(5, "alarm-group-title");
        builder.AddAttribute(6, "b-sh0hapxmk2");
        builder.AddContent(7, Text);
        builder.CloseElement();

        // Only null hides the count; a Count of 0 still renders DisplayForCount.
        if (Count.HasValue)
        {
            builder.OpenComponent<DisplayForCount>(8);
            builder.AddAttribute(9, "Value", Count.Value);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
