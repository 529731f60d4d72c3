// Stand-in for Breezer.Web.UI (not served here): confirmation and information dialogs shown through the modal service.
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Components.Dialogs.MessageBox;

public class MessageBoxService
{
    private readonly IModalService _modalService;

    public MessageBoxService(IModalService modalService) => _modalService = modalService;

    /// <summary>True only when the user confirms.</summary>
    public async Task<bool> ConfirmationPrompt(string title, string message, string confirmText = "Yes", string cancelText = "No")
    {
        var result = await Show(title, message, confirmText, cancelText);
        return !result.Cancelled && result.Data is true;
    }

    public async Task InfoMessageBox(string title, string message, string okText = "OK") => await Show(title, message, okText, null);

    private Task<ModalResult> Show(string title, string message, string confirmText, string cancelText)
    {
        var parameters = new ModalParameters();
        parameters.Add(nameof(MessageBox.Message), message);
        parameters.Add(nameof(MessageBox.ConfirmText), confirmText);
        parameters.Add(nameof(MessageBox.CancelText), cancelText);
        return _modalService.Show<MessageBox>(title, parameters).Result;
    }
}

/// <summary>The dialog body: the message and its buttons.</summary>
public class MessageBox : ComponentBase
{
    [CascadingParameter] private BlazoredModalInstance Modal { get; set; }

    [Parameter] public string Message { get; set; }

    [Parameter] public string ConfirmText { get; set; }

    [Parameter] public string CancelText { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "message-box");
        builder.OpenElement(1, "p");
        builder.AddContent(2, Message);
        builder.CloseElement();
        builder.OpenComponent<ModalActions>(3);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b =>
        {
            if (CancelText != null)
            {
                b.OpenElement(0, "button");
                b.AddAttribute(1, "type", "button");
                b.AddAttribute(2, "class", "cancel");
                b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Modal.CancelAsync()));
                b.AddContent(4, CancelText);
                b.CloseElement();
            }
            b.OpenElement(5, "button");
            b.AddAttribute(6, "type", "button");
            b.AddAttribute(7, "class", "primary confirm");
            b.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Modal.CloseAsync(ModalResult.Ok(true))));
            b.AddContent(9, ConfirmText ?? "OK");
            b.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
