// Stand-in for Blazored.Modal (not served here): keeps the open modals (in stacking order) for the host.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;

namespace Blazored.Modal;

internal sealed class ModalService : IModalService
{
    private readonly List<BlazoredModalInstance> _open = [];

    internal IReadOnlyList<BlazoredModalInstance> Open => _open;

    internal event Action Changed;

    public IModalReference Show<TComponent>(string title, ModalParameters parameters) where TComponent : IComponent
    {
        var modal = new BlazoredModalInstance(this, title, typeof(TComponent), parameters);
        _open.Add(modal);
        Changed?.Invoke();
        return modal;
    }

    internal void Remove(BlazoredModalInstance modal)
    {
        if (_open.Remove(modal))
            Changed?.Invoke();
    }
}
