/*
 * Renders an integer value as plain content inside a custom count element, replacing the base
 * display component's markup.
 */
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
    public class DisplayForCount : DisplayFor<int>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "count");
            builder.AddContent(1, Value);
            builder.CloseElement();
        }
    }
}
