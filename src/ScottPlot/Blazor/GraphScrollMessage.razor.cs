/*
 * Renders a div with class "message" holding a hint to zoom with Ctrl plus scroll; the Visible
 * parameter is written into the div's visible attribute.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ScottPlot.Blazor;

[Microsoft.AspNetCore.Authorization.Authorize]
public class GraphScrollMessage : ComponentBase
{
    [Parameter]
    public bool Visible { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "message");
        builder.AddAttribute(2, "visible", Visible);
        builder.AddAttribute(3, "b-dc1vdgtmjm");
        builder.AddMarkupContent(4, "\r\n    Use Ctrl + Scroll to zoom the graph\r\n");
        builder.CloseElement();
    }
}
