// Stand-in for Blazored.Modal (not served here): the service that opens a component in a modal dialog.
namespace Blazored.Modal.Services;

public interface IModalService
{
    /// <summary>Opens <typeparamref name="TComponent"/> in a dialog; each parameter is set by name.</summary>
    IModalReference Show<TComponent>(string title, ModalParameters parameters) where TComponent : Microsoft.AspNetCore.Components.IComponent;
}
