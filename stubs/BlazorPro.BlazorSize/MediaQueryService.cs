// Stand-in for BlazorPro.BlazorSize (not served here): shares one browser matchMedia listener per query among MediaQuery components.
using Microsoft.JSInterop;

namespace BlazorPro.BlazorSize;

internal sealed class MediaQueryService(IJSRuntime js) : IAsyncDisposable, IDisposable
{
    private readonly Dictionary<string, bool> _states = new();
    private readonly List<(string Media, Func<bool, Task> Callback)> _subscribers = [];
    private DotNetObjectReference<MediaQueryService> _self;
    private IJSObjectReference _module;

    /// <summary>Subscribes to a query and returns whether it matches now (false when JS is unavailable).</summary>
    public async Task<bool> Subscribe(string media, Func<bool, Task> callback)
    {
        _subscribers.Add((media, callback));
        if (_states.TryGetValue(media, out var known))
            return known;
        try
        {
            _module ??= await js.InvokeAsync<IJSObjectReference>("import", "./_content/BlazorPro.BlazorSize/mediaQuery.js");
            _self ??= DotNetObjectReference.Create(this);
            return _states[media] = await _module.InvokeAsync<bool>("listen", _self, media);
        }
        catch (Exception)
        {
            // No JS here (prerendering, tests, a closed circuit): stay on the default (unmatched).
            return false;
        }
    }

    public void Unsubscribe(Func<bool, Task> callback) => _subscribers.RemoveAll(s => s.Callback == callback);

    [JSInvokable]
    public async Task OnMediaChanged(string media, bool matches)
    {
        _states[media] = matches;
        foreach (var (_, callback) in _subscribers.Where(s => s.Media == media).ToList())
            await callback(matches);
    }

    public void Dispose() => _self?.Dispose();

    public async ValueTask DisposeAsync()
    {
        _self?.Dispose();
        try
        {
            if (_module != null)
                await _module.DisposeAsync();
        }
        catch (JSDisconnectedException) { }
    }
}
