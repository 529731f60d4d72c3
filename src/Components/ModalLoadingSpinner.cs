using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components;

/// <summary>Spinner that fills a modal's body while it loads or saves, with an optional message.</summary>
[Authorize]
public class ModalLoadingSpinner : ComponentBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "modal-loading-spinner");
        builder.OpenComponent<LoadingSpinner>(1);
        builder.CloseComponent();
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
