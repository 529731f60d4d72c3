/*
 * Renders a button whose class and aria-pressed attribute follow Selected. A click reports the
 * inverted value through SelectedChanged without changing Selected itself, so the button suits a
 * two-way bind on Selected.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components;

/// <summary>
/// A button with a pressed state. A click raises SelectedChanged with the opposite state; the
/// parent decides whether Selected follows.
/// </summary>
[Authorize]
public class ToggleButton : ComponentBase
{
    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public EventCallback<bool> SelectedChanged { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", Selected ? "toggle-button selected" : "toggle-button");
        builder.AddAttribute(3, "aria-pressed", Selected ? "true" : "false");
        // Selected is read at click time. A parent that ignores the callback leaves the button as
        // it was, and the next click sends the same value again.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedChanged.InvokeAsync(!Selected)));
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}
