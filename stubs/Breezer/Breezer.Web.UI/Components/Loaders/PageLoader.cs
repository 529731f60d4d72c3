// Stand-in for Breezer.Web.UI (not served here): the markup shown while the app (routes, sign-in state) loads.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Loaders;

public class PageLoader : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "app-loading");
        builder.OpenComponent<LoadingSpinner>(2);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
