// Stand-in for Blazored.Modal (not served here): outcome of a modal (a payload, or cancelled).
namespace Blazored.Modal.Services;

public class ModalResult
{
    private ModalResult(object data, bool cancelled)
    {
        Data = data;
        Cancelled = cancelled;
    }

    public object Data { get; }

    public bool Cancelled { get; }

    public static ModalResult Ok<T>(T data) => new(data, false);

    public static ModalResult Ok() => new(null, false);

    public static ModalResult Cancel() => new(null, true);
}
