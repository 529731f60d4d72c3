/*
 * Cascades one GraphVerticalZoomState to its ChildContent, so that every descendant in the subtree
 * works on the same zoom object.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph
{
    [Authorize]
    public class CascadingGraphVerticalZoomState : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// When the parent passes no State, each component instance creates its own, so separate
        /// subtrees do not share zoom state.
        /// </summary>
        [Parameter]
        public GraphVerticalZoomState State { get; set; } = new GraphVerticalZoomState();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GraphVerticalZoomState>>(0);
            builder.AddAttribute(1, "Value", State);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.AddContent(3, ChildContent);
            }));
            builder.CloseComponent();
        }
    }
}
