// Stand-in for BlazorPro.BlazorSize (not served here): renders Matched or Unmatched by a CSS media query in the browser.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorPro.BlazorSize;

public class MediaQuery : ComponentBase, IDisposable
{
    private bool _matches;
    private Func<bool, Task> _callback;

    [Inject] private MediaQueryService Service { get; set; }

    [Parameter] public string Media { get; set; }

    [Parameter] public RenderFragment Matched { get; set; }

    /// <summary>Shown until the browser answers, and whenever the query does not match.</summary>
    [Parameter] public RenderFragment Unmatched { get; set; }

    [Parameter] public bool Matches { get; set; }

    [Parameter] public EventCallback<bool> MatchesChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        builder.AddContent(0, _matches ? Matched : Unmatched);

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;
        _callback = m => InvokeAsync(() => Apply(m));
        await Apply(await Service.Subscribe(Media, _callback));
    }

    private async Task Apply(bool matches)
    {
        if (matches == _matches)
            return;
        _matches = Matches = matches;
        await MatchesChanged.InvokeAsync(matches);
        StateHasChanged();
    }

    public void Dispose()
    {
        if (_callback != null)
            Service.Unsubscribe(_callback);
    }
}
