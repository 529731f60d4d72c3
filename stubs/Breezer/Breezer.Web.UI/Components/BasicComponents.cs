// Stand-in for Breezer.Web.UI (not served here): small shared components (spinner, tooltip, search bar, busy-aware button).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Components;

public class LoadingSpinner : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        builder.AddMarkupContent(0, "<loading-spinner role=\"status\" aria-label=\"Loading\"><span class=\"spinner\"></span></loading-spinner>");
}

/// <summary>Shows <see cref="Message"/> while the pointer is over the content.</summary>
public class WithToolTip : ComponentBase
{
    [Parameter] public string Message { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "with-tool-tip");
        builder.AddAttribute(1, "title", Message);
        builder.AddContent(2, ChildContent);
        if (!string.IsNullOrEmpty(Message))
        {
            builder.OpenElement(3, "tool-tip");
            builder.AddAttribute(4, "role", "tooltip");
            builder.AddContent(5, Message);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

/// <summary>A search box (and optional submit button); typing only updates SearchValue, the surrounding form's submit searches.</summary>
public class SearchBar : ComponentBase
{
    [Parameter] public string Placeholder { get; set; }

    [Parameter] public bool WithButton { get; set; }

    [Parameter] public string SearchValue { get; set; }

    [Parameter] public EventCallback<string> SearchValueChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "search-bar");
        builder.OpenElement(1, "input");
        builder.AddAttribute(2, "type", "search");
        builder.AddAttribute(3, "placeholder", Placeholder);
        builder.AddAttribute(4, "aria-label", Placeholder ?? "Search");
        builder.AddAttribute(5, "value", SearchValue);
        builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
        {
            SearchValue = e.Value?.ToString();
            return SearchValueChanged.InvokeAsync(SearchValue);
        }));
        builder.CloseElement();
        if (WithButton)
            builder.AddMarkupContent(7, "<button type=\"submit\" class=\"search-button\" aria-label=\"Search\"><i class=\"fa-solid fa-magnifying-glass\"></i></button>");
        builder.CloseElement();
    }
}

/// <summary>A button that awaits its handler and is disabled while it runs.</summary>
public class ActionButton : ComponentBase
{
    private bool _busy;

    [Parameter] public EventCallback OnClick { get; set; }

    [Parameter] public bool Disabled { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", _busy ? "action-button busy" : "action-button");
        builder.AddAttribute(3, "disabled", _busy || Disabled);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }

    private async Task Click()
    {
        if (_busy)
            return;
        _busy = true;
        try { await OnClick.InvokeAsync(); }
        finally { _busy = false; }
    }
}
