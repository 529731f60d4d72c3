/*
 * Builds a form editor for a data plot series model in C# code, without Razor markup. Each field
 * sits in a labelled FormField and is followed by a validation message bound to the same property
 * expression. Series, display order and the two plot limits use the generic EditorFor<T> through
 * EditorField. The default-selected flag uses an OptionToggle. The color goes through a string
 * editor that works with theme-specific web codes, and OnColorSet converts the code back. The
 * three numeric fields share one row element, and the display-overrides editor receives the model
 * as IDataSeriesDisplayOverridesModel.
 */
using System.Linq.Expressions;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[Authorize]
public class EditorForDataPlotSeries : EditorFor<DataPlotSeriesEditRetrieveModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// AddFormField takes sequence, sequence + 1 and sequence + 2, so top-level numbers are
		// spaced by ten. The row element at 30 leaves 31 for the first field inside it.
		AddFormField(builder, 0, "Series",
			EditorField(Value.Series, value => Value.Series = value, () => Value.Series));

		AddFormField(builder, 10, "Default Selected", content =>
		{
			// Child content fragments build their own frames, so their sequence numbers start
			// again at 0.
			content.OpenComponent<OptionToggle>(0);
			content.AddAttribute(1, "EnabledOption", "Selected");
			content.AddAttribute(2, "DisabledOption", "Un-Selected");
			content.AddAttribute(3, "Value", Value.IsSelectedByDefault);
			content.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Value.IsSelectedByDefault = value));
			// The cast is required because AddAttribute takes an object, and a lambda has no type
			// until it is converted to an expression type.
			content.AddAttribute(5, "ValueExpression", (Expression<Func<bool>>)(() => Value.IsSelectedByDefault));
			content.CloseComponent();
			AddValidationMessage(content, 6, () => Value.IsSelectedByDefault);
		});

		AddFormField(builder, 20, "Color", content =>
		{
			content.OpenComponent<EditorForDataPlotSeriesColor>(0);
			// The stored color is shown as the web code for the current theme; OnColorSet converts
			// with the same theme, so the round trip is consistent.
			content.AddAttribute(1, "Value", Value.Color.GetThemedColorWebCode(_themeManager.Theme));
			content.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<string>(this, OnColorSet));
			content.CloseComponent();
			AddValidationMessage(content, 3, () => Value.Color);
		});

		builder.OpenElement(30, "syritec-modal-editor-tripple-row");
		AddFormField(builder, 31, "Display Order",
			EditorField(Value.DisplayOrder, value => Value.DisplayOrder = value, () => Value.DisplayOrder));
		AddFormField(builder, 40, "Min Plot Limit",
			EditorField(Value.MinPlotLimit, value => Value.MinPlotLimit = value, () => Value.MinPlotLimit));
		AddFormField(builder, 50, "Max Plot Limit",
			EditorField(Value.MaxPlotLimit, value => Value.MaxPlotLimit = value, () => Value.MaxPlotLimit));
		builder.CloseElement();

		builder.OpenComponent<EditorForDataSeriesOverrides>(60);
		builder.AddAttribute(61, "Value", (IDataSeriesDisplayOverridesModel)Value);
		builder.CloseComponent();
	}

	private static void AddFormField(RenderTreeBuilder builder, int sequence, string label, RenderFragment content)
	{
		builder.OpenComponent<FormField>(sequence);
		builder.AddAttribute(sequence + 1, "Label", label);
		builder.AddAttribute(sequence + 2, "ChildContent", content);
		builder.CloseComponent();
	}

	/// <summary>
	/// The fragment captures the value at the time BuildRenderTree runs. Creating the callback with
	/// this as receiver makes the form re-render after the setter runs.
	/// </summary>
	private RenderFragment EditorField<T>(T value, Action<T> setValue, Expression<Func<T>> field) => content =>
	{
		content.OpenComponent<EditorFor<T>>(0);
		content.AddAttribute(1, "Value", value);
		content.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create(this, setValue));
		content.AddAttribute(3, "ValueExpression", field);
		content.CloseComponent();
		AddValidationMessage(content, 4, field);
	};

	/// <summary>
	/// ValidationMessage&lt;T&gt; shows the messages for the field that the expression identifies
	/// within the form's cascaded EditContext.
	/// </summary>
	private static void AddValidationMessage<T>(RenderTreeBuilder builder, int sequence, Expression<Func<T>> field)
	{
		builder.OpenComponent<ValidationMessage<T>>(sequence);
		builder.AddAttribute(sequence + 1, "For", field);
		builder.CloseComponent();
	}

	protected void OnColorSet(string webCode)
	{
		Value.Color = webCode.GetDataSeriesColorFromWebCode(_themeManager.Theme);
		// Re-renders so the color editor receives the web code derived from the newly converted
		// color.
		StateHasChanged();
	}

	[Inject]
	private ThemeManager _themeManager { get; set; } = null!;
}
