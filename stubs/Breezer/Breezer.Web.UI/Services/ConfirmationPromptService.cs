// Stand-in for Breezer.Web.UI (not served here): yes/no questions to the user.
using Breezer.Web.UI.Components.Dialogs.MessageBox;

namespace Breezer.Web.UI.Services;

public interface IConfirmationPromptService
{
    /// <summary>True only when the user answers yes.</summary>
    Task<bool> Confirm(string title, string message, string yesText = "Yes", string noText = "No");
}

public class ConfirmationPromptService : IConfirmationPromptService
{
    private readonly MessageBoxService _messageBox;

    public ConfirmationPromptService(MessageBoxService messageBox) => _messageBox = messageBox;

    public Task<bool> Confirm(string title, string message, string yesText = "Yes", string noText = "No") =>
        _messageBox.ConfirmationPrompt(title, message, yesText, noText);
}
