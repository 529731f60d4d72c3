// Stand-in for Blazored.Modal (not served here): handle on an open modal.
using Blazored.Modal.Services;

namespace Blazored.Modal;

public interface IModalReference
{
    /// <summary>Completes when the modal is closed or cancelled.</summary>
    Task<ModalResult> Result { get; }
}
