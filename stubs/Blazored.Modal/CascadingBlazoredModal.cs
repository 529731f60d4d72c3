// Stand-in for Blazored.Modal (not served here): the modal host; renders its content plus every open modal.
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazored.Modal;

/// <summary>
/// Cascades the modal service, then draws every open modal after the child content with fixed
/// inline styles; unlike Blazored.Modal's host, it takes only ChildContent and
/// DisableBackgroundCancel, with no position, size, animation, hide-header or custom class options.
/// </summary>
public class CascadingBlazoredModal : ComponentBase, IDisposable
{
    private ModalService _service;

    [Inject] private IModalService Service { get; set; }

    [Parameter] public bool DisableBackgroundCancel { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void OnInitialized()
    {
        _service = (ModalService)Service;
        _service.Changed += OnChanged;
    }

    private void OnChanged() => _ = InvokeAsync(StateHasChanged);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<IModalService>>(0);
        builder.AddComponentParameter(1, "Value", Service);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
        {
            b.AddContent(0, ChildContent);
            var open = _service?.Open ?? [];
            for (var i = 0; i < open.Count; i++)
                b.AddContent(1, RenderModal(open[i], 1050 + 10 * i));
        }));
        builder.CloseComponent();
    }

    private RenderFragment RenderModal(BlazoredModalInstance modal, int zIndex) => b =>
    {
        b.OpenElement(0, "div");
        b.SetKey(modal);
        b.AddAttribute(1, "class", "blazored-modal-container");
        b.AddAttribute(2, "style", $"position:fixed;inset:0;z-index:{zIndex};display:flex;align-items:flex-start;justify-content:center;overflow:auto;padding:3rem 1rem;");

        b.OpenElement(3, "div");
        b.AddAttribute(4, "class", "blazored-modal-overlay");
        b.AddAttribute(5, "style", "position:fixed;inset:0;background:rgba(0,0,0,.5);");
        b.AddAttribute(6, "onclick", EventCallback.Factory.Create(this, () =>
            DisableBackgroundCancel ? Task.CompletedTask : modal.CancelAsync()));
        b.CloseElement();

        b.OpenElement(7, "div");
        b.AddAttribute(8, "class", "blazored-modal");
        b.AddAttribute(9, "role", "dialog");
        b.AddAttribute(10, "aria-modal", "true");
        b.AddAttribute(11, "style", "position:relative;background:var(--bs-body-bg,#fff);color:inherit;border-radius:.5rem;box-shadow:0 .5rem 1rem rgba(0,0,0,.3);min-width:min(30rem,100%);max-width:100%;");

        b.OpenElement(12, "div");
        b.AddAttribute(13, "class", "blazored-modal-header");
        b.AddAttribute(14, "style", "display:flex;align-items:center;justify-content:space-between;gap:1rem;padding:1rem 1rem .5rem;");
        b.OpenElement(15, "h3");
        b.AddAttribute(16, "class", "blazored-modal-title");
        b.AddAttribute(17, "style", "margin:0;font-size:1.25rem;");
        b.AddContent(18, modal.Title);
        b.CloseElement();
        b.OpenElement(19, "button");
        b.AddAttribute(20, "type", "button");
        b.AddAttribute(21, "class", "blazored-modal-close");
        b.AddAttribute(22, "aria-label", "close");
        b.AddAttribute(23, "style", "border:0;background:none;font-size:1.5rem;line-height:1;cursor:pointer;color:inherit;");
        b.AddAttribute(24, "onclick", EventCallback.Factory.Create(this, modal.CancelAsync));
        b.AddMarkupContent(25, "&times;");
        b.CloseElement();
        b.CloseElement();

        b.OpenElement(26, "div");
        b.AddAttribute(27, "class", "blazored-modal-content");
        b.AddAttribute(28, "style", "padding:.5rem 1rem 1rem;");
        b.OpenComponent<CascadingValue<BlazoredModalInstance>>(29);
        b.AddComponentParameter(30, "Value", modal);
        b.AddComponentParameter(31, "IsFixed", true);
        b.AddComponentParameter(32, "ChildContent", (RenderFragment)(c =>
        {
            // A failure inside the dialog (e.g. a save the server refused) shows its message in the
            // dialog instead of ending the user's session.
            c.OpenComponent<ErrorBoundary>(0);
            c.AddComponentParameter(1, "ChildContent", (RenderFragment)(d =>
            {
                d.OpenComponent(0, modal.ComponentType);
                foreach (var p in modal.Parameters)
                    d.AddComponentParameter(1, p.Key, p.Value);
                d.CloseComponent();
            }));
            c.AddComponentParameter(2, "ErrorContent", (RenderFragment<Exception>)(ex => e =>
            {
                e.OpenElement(0, "p");
                e.AddAttribute(1, "class", "blazored-modal-error");
                e.AddContent(2, ex.Message);
                e.CloseElement();
            }));
            c.CloseComponent();
        }));
        b.CloseComponent();
        b.CloseElement();

        b.CloseElement();
        b.CloseElement();
    };

    public void Dispose()
    {
        if (_service != null)
            _service.Changed -= OnChanged;
    }
}
