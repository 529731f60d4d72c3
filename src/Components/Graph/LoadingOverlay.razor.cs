/*
 * Wraps ChildContent in a container element and, on top of it, shows a spinner overlay while
 * Loading or a "no data" message when NoData is set. Loading takes precedence when both flags are
 * true. After the first render it passes the container's element reference to WheelEventService.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph
{
    [Authorize]
    public class LoadingOverlay : ComponentBase
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public bool Loading { get; set; }

        [Parameter]
        public bool NoData { get; set; }

        [Inject]
        public WheelEventService _wheelService { get; set; }

        private ElementReference Element;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "loading-overlay-container");
            // The capture fills Element during rendering, so the reference is only usable
            // afterwards, which is why registration happens in OnAfterRenderAsync.
            builder.AddElementReferenceCapture(2, reference => Element = reference);
            builder.AddContent(3, ChildContent);

            // The overlays are added after the child content inside the same container, so they
            // render over it without replacing it.
            if (Loading)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "overlay");
                builder.OpenComponent<LoadingSpinner>(7);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else if (NoData)
            {
                builder.AddMarkupContent(8, "<div class=\"overlay no-data\"><p>No data for selected range</p></div>");
            }

            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Registered once, because the container element is emitted on every render and so
            // stays the same element across re-renders.
            if (firstRender)
            {
                await _wheelService.RegisterElement(Element);
            }
        }
    }
}
