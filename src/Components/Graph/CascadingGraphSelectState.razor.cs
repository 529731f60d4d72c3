/*
 * Wraps ChildContent in a CascadingValue so every descendant asking for a GraphSelectState gets
 * this component's State, which defaults to a new instance.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

[Authorize]
public class CascadingGraphSelectState : ComponentBase
{
	[Parameter] public RenderFragment ChildContent { get; set; } = default!;
	[Parameter] public GraphSelectState State { get; set; } = new GraphSelectState();

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CascadingValue<GraphSelectState>>(0);
		builder.AddAttribute(1, "Value", State);
		// The child fragment is nested inside the cascading value, so the state reaches the whole
		// subtree.
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, ChildContent)));
		builder.CloseComponent();
	}
}
