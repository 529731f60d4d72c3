// Stand-in for Blazored.Modal (not served here): one open modal, cascaded to the component it shows.
using Blazored.Modal.Services;

namespace Blazored.Modal;

/// <summary>
/// Plain object that is also the caller's modal reference; in Blazored.Modal the instance is a
/// rendered component and the reference is a separate ModalReference.
/// </summary>
public class BlazoredModalInstance : IModalReference
{
    private readonly TaskCompletionSource<ModalResult> _result = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly ModalService _service;

    internal BlazoredModalInstance(ModalService service, string title, Type componentType, ModalParameters parameters)
    {
        _service = service;
        Title = title;
        ComponentType = componentType;
        Parameters = parameters?.ToList() ?? [];
    }

    internal string Title { get; }
    internal Type ComponentType { get; }
    internal List<KeyValuePair<string, object>> Parameters { get; }

    public Task<ModalResult> Result => _result.Task;

    public Task CloseAsync() => CloseAsync(ModalResult.Ok());

    public Task CloseAsync(ModalResult result)
    {
        _service.Remove(this);
        _result.TrySetResult(result);
        return Task.CompletedTask;
    }

    public Task CancelAsync() => CloseAsync(ModalResult.Cancel());
}
