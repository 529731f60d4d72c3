// Stand-in for Breezer.Web.UI (not served here): renders UI actions as buttons and runs them, reporting failures in a dialog.
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.AutoPages.ActionProviders;

internal static class ActionButtons
{
    public static void Render<TContext>(RenderTreeBuilder builder, ComponentBase owner, IServiceProvider services, string element,
        IEnumerable<UIAction<TContext>> actions, Func<TContext> context, bool iconOnly = false, bool focusPrimary = false)
    {
        builder.OpenElement(0, element);
        foreach (var action in actions ?? [])
        {
            var css = "action" + (action.IsPrimaryAction ? " primary" : "") + (action.IsPrimaryAction && focusPrimary ? " focus" : "");
            builder.OpenElement(1, "button");
            builder.SetKey(action);
            builder.AddAttribute(2, "type", "button");
            builder.AddAttribute(3, "class", css);
            builder.AddAttribute(4, "title", action.Disabled && !string.IsNullOrEmpty(action.DisabledReason) ? action.DisabledReason : action.Description ?? action.Name);
            builder.AddAttribute(5, "aria-label", action.Name);
            builder.AddAttribute(6, "disabled", action.Disabled);
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(owner, () => Run(action, context(), services)));
            if (!string.IsNullOrEmpty(action.Icon))
            {
                builder.OpenElement(8, "i");
                builder.AddAttribute(9, "class", action.Icon);
                builder.CloseElement();
            }
            // The name stays readable even where icon-only is asked for, so rows work without an icon font.
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", iconOnly ? "action-label icon-only" : "action-label");
            builder.AddContent(12, action.Name);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>The provider's actions; none when there is no provider or it fails (a page still renders without them).</summary>
    public static async Task<List<UIAction<TContext>>> Load<TContext>(ActionProvider<TContext> provider, TContext context)
    {
        if (provider == null)
            return new();
        try
        {
            return await provider.GetActions(context) ?? new();
        }
        catch (Exception)
        {
            return new();
        }
    }

    /// <summary>Runs an action; a failure (e.g. the server's refusal) is shown to the user.</summary>
    public static async Task Run<TContext>(UIAction<TContext> action, TContext context, IServiceProvider services)
    {
        if (action.Disabled || action.ClickHandler == null)
            return;
        try
        {
            await action.ClickHandler(context);
        }
        catch (Exception e) when (services?.GetService<MessageBoxService>() is { } messageBox)
        {
            await messageBox.InfoMessageBox("Error", e.Message, "OK");
        }
    }
}
