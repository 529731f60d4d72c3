// Stand-in for Breezer.Web.UI (not served here): a trigger that opens a popup; a click outside, or a navigation, closes it.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Popup;

public enum PopupPosition
{
    BottomLeft,
    BottomRight,
    TopLeft,
    TopRight
}

public enum PopupTriggerType
{
    Click,
    Hover
}

public class PopupControl : ComponentBase, IDisposable
{
    [Inject] private NavigationManager Navigation { get; set; }

    [Parameter] public PopupPosition? Position { get; set; }

    [Parameter] public PopupTriggerType TriggerType { get; set; }

    /// <summary>The trigger; its argument says whether the popup is open.</summary>
    [Parameter] public RenderFragment<bool> Trigger { get; set; }

    /// <summary>The popup's content; its argument is this control (for Close).</summary>
    [Parameter] public RenderFragment<PopupControl> Content { get; set; }

    public bool IsOpen { get; private set; }

    public void Open() => SetOpen(true);

    public void Close() => SetOpen(false);

    public void Toggle() => SetOpen(!IsOpen);

    protected override void OnInitialized() => Navigation.LocationChanged += OnLocationChanged;

    private void OnLocationChanged(object sender, LocationChangedEventArgs e) => InvokeAsync(Close);

    public void Dispose() => Navigation.LocationChanged -= OnLocationChanged;

    private void SetOpen(bool open)
    {
        if (IsOpen == open)
            return;
        IsOpen = open;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var hover = TriggerType == PopupTriggerType.Hover;
        builder.OpenElement(0, "popup-control");
        builder.AddAttribute(1, "position", (Position ?? PopupPosition.BottomLeft).ToString().ToLowerInvariant());
        builder.AddAttribute(2, "class", IsOpen ? "open" : null);
        if (hover)
        {
            builder.AddAttribute(3, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, Open));
            builder.AddAttribute(4, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
        }
        builder.OpenElement(5, "popup-trigger");
        if (!hover)
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.AddContent(7, Trigger?.Invoke(IsOpen));
        builder.CloseElement();
        if (IsOpen)
        {
            if (!hover)
            {
                builder.OpenElement(8, "popup-backdrop");
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                builder.CloseElement();
            }
            builder.OpenElement(10, "popup-content");
            builder.AddContent(11, Content?.Invoke(this));
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
