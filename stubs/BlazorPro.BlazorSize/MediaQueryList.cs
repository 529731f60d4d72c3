// Stand-in for BlazorPro.BlazorSize (not served here): wraps a layout; its MediaQuery components share the circuit's listener service.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorPro.BlazorSize;

public class MediaQueryList : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}
