/*
 * Edits a string through a text input that commits on every input event rather than on change. The
 * prompt is Placeholder, or "Enter {label}..." when Placeholder is null.
 */
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.AutoPages.EditPage;
using Microsoft.AspNetCore.Authorization;
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Forms;

[Authorize]
public class EditorForStringOnInput : EditorFor<string>
{
	private string _promptText;

	[Parameter]
	public string Placeholder { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "editor-for-string");
		builder.AddAttribute(1, "class", CssClass);
		builder.OpenElement(2, "input");
		builder.AddAttribute(3, "type", "text");
		builder.AddAttribute(4, "id", _inputId);
		builder.AddAttribute(5, "value", Value);
		// Each keystroke raises OnInputChanged, which updates Value and notifies the base editor.
		builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputChanged));
		builder.AddAttribute(7, "placeholder", _promptText);
		// Bound as a bool, so Blazor leaves out the disabled attribute when Disabled is false.
		builder.AddAttribute(8, "disabled", Disabled);
		builder.CloseElement();
		builder.CloseElement();
	}

	protected override void OnParametersSet()
	{
		_promptText = Placeholder ?? $"Enter {FormFieldLabel}...";
	}

	private async Task OnInputChanged(ChangeEventArgs args)
	{
		// A null event value sets Value to null.
		Value = args.Value?.ToString();
		await HandleValueChanged(Value);
	}
}
