/*
 * Edits a password string. When Disabled, it renders a read-only text input whose characters are
 * masked only by the text-security style. Otherwise it renders a password input that pushes every
 * keystroke into Value and on to HandleValueChanged. The prompt comes from Placeholder, or is
 * built from the form field label when Placeholder is null.
 */
using System;
using System.Threading.Tasks;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.UI.Shared.Components.Forms.EditorFor;
using Breezer.Web.UI.AutoPages.EditPage;
using SyriTec.DataViewer.Web.Shared.Models.Accounts;
using SyriTec.DataViewer.Web.Shared.Services.API;
using Breezer.Web.UI.Services.Validation;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Forms;

[Authorize]
public class EditorForPassword : EditorFor<string>
{
	private string _promptText;

	[Parameter]
	public string Placeholder { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "editor-for-string");
		builder.AddAttribute(1, "class", CssClass);
		if (Disabled)
		{
			// The disabled branch uses type text, so hiding the characters depends on the
			// text-security style alone.
			builder.OpenElement(2, "input");
			builder.AddAttribute(3, "type", "text");
			builder.AddAttribute(4, "style", "text-security:disc; -webkit-text-security:disc;");
			builder.AddAttribute(5, "id", _inputId);
			builder.AddAttribute(6, "value", Value);
			builder.AddAttribute(7, "placeholder", _promptText);
			builder.AddAttribute(8, "disabled", "true");
			builder.AddAttribute(9, "readonly", "true");
			builder.AddAttribute(10, "autocomplete", "off");
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(11, "input");
			builder.AddAttribute(12, "type", "password");
			builder.AddAttribute(13, "id", _inputId);
			builder.AddAttribute(14, "value", Value);
			// oninput fires on each keystroke, so Value follows typing rather than waiting for the
			// field to lose focus.
			builder.AddAttribute(15, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputChanged));
			builder.AddAttribute(16, "placeholder", _promptText);
			builder.CloseElement();
		}
		builder.CloseElement();
	}

	protected override void OnParametersSet()
	{
		// Recomputed on every parameter update; with a null Placeholder and the label "Password"
		// the prompt is "Enter Password...".
		_promptText = Placeholder ?? $"Enter {FormFieldLabel}...";
	}

	private async Task OnInputChanged(ChangeEventArgs args)
	{
		// A null event value leaves Value null rather than an empty string.
		Value = args.Value?.ToString();
		await HandleValueChanged(Value);
	}
}
