/*
 * Edits a clinical report parameter. Series and display order sit in a shared wrapper element,
 * each with its own validation message. After the wrapper come an icon-and-colour editor bound to
 * DisplayClass and DisplayColour, and an overrides editor that receives the whole model. Every
 * change is assigned onto Value's properties, so Value must be non-null when rendering. Each
 * callback is created with this as receiver, so this component re-renders after a change.
 */
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Web.UI.Services.Validation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace SyriTec.DataViewer.Web.UI.Components.Parameters;

[Authorize]
public class EditorForClinicalReportParameter
	: EditorFor<ClinicalReportParameterEditRetrieveModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The wrapper closes before the icon editor, so only Series and Order are inside it.
		builder.OpenElement(0, "editor-for-report-parameter-double-row");
		builder.OpenComponent<FormField>(2);
		builder.AddAttribute(3, "Label", "Series");
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EditorFor<DataSeriesSummaryModel>>(5);
			content.AddAttribute(6, "Value", Value.Series);
			content.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<DataSeriesSummaryModel>(this, value => Value.Series = value));
			content.AddAttribute(8, "ValueExpression", (Expression<Func<DataSeriesSummaryModel>>)(() => Value.Series));
			content.CloseComponent();
			content.AddMarkupContent(9, "\r\n\t\t ");
			content.OpenComponent<ValidationMessage<DataSeriesSummaryModel>>(10);
			// This matches the Series ValueExpression above so validation messages for that field
			// appear here.
			content.AddAttribute(11, "For", (Expression<Func<DataSeriesSummaryModel>>)(() => Value.Series));
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(12, "\r\n\r\n\t");
		builder.OpenComponent<FormField>(13);
		builder.AddAttribute(14, "Label", "Order");
		builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EditorFor<int>>(16);
			content.AddAttribute(17, "Value", Value.DisplayOrder);
			content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Value.DisplayOrder = value));
			content.AddAttribute(19, "ValueExpression", (Expression<Func<int>>)(() => Value.DisplayOrder));
			content.CloseComponent();
			content.AddMarkupContent(20, "\r\n\t\t");
			content.OpenComponent<ValidationMessage<int>>(21);
			// The For expression names the same property as the int editor's ValueExpression,
			// linking its messages to this field.
			content.AddAttribute(22, "For", (Expression<Func<int>>)(() => Value.DisplayOrder));
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseElement();
		builder.AddMarkupContent(23, "\r\n\r\n");
		// Icon and colour are bound as two separate value and callback pairs, each writing back
		// into its own model property.
		builder.OpenComponent<EditorForIconAndColor>(24);
		builder.AddAttribute(25, "IconString", Value.DisplayClass);
		builder.AddAttribute(26, "IconStringChanged", EventCallback.Factory.Create<string>(this, value => Value.DisplayClass = value));
		builder.AddAttribute(27, "Color", Value.DisplayColour);
		builder.AddAttribute(28, "ColorChanged", EventCallback.Factory.Create<string>(this, value => Value.DisplayColour = value));
		builder.CloseComponent();
		builder.AddMarkupContent(29, "\r\n\r\n ");
		builder.OpenComponent<EditorForDataSeriesOverrides>(30);
		// The model instance itself is passed with no change callback, so the overrides editor
		// works on this same object.
		builder.AddAttribute(31, "Value", Value);
		builder.CloseComponent();
	}
}
