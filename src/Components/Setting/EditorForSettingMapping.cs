/*
 * Renders the edit form for a setting mapping model: setting name, display name and group name,
 * then one row holding the source series picker, display units and default value. The setting name
 * field is the only one that depends on the model's state. It is editable while Value.Id equals
 * default(Guid) and is otherwise shown disabled inside a tooltip wrapper. Every other field passes
 * the current property, a callback that assigns the edited value back onto the object in Value,
 * and a lambda naming the property, which the adjacent validation message reuses.
 */
using System;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Setting
{
	[Authorize]
	public class EditorForSettingMapping : Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<SettingMappingEditRetrieveModel>
	{
		/// <summary>
		/// Value is dereferenced at the very first step (Value.Id), so a null Value throws before
		/// anything renders. Both branches below build a Setting Name field, but with different
		/// sequence numbers (0–9 versus 10–23). Switching branch therefore makes the renderer drop
		/// one subtree and build the other rather than patch it.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// Only an Id equal to default(Guid) takes the editable branch, and any other Id takes
			// the disabled one. The test runs on every render, so changing Id moves the field
			// between the two.
			if (Value.Id == default(Guid))
		{
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(0);
			__builder.AddAttribute(1, "Label", "Setting Name");
			__builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(3);
			__builder2.AddAttribute(4, "Value", Value.SettingName);
			// Typing assigns Value.SettingName on the model object in place; this editor's
			// ValueChanged is not raised.
			__builder2.AddAttribute(5, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.SettingName = __value, Value.SettingName)));
			__builder2.AddAttribute(6, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.SettingName));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(7, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(8);
			__builder2.AddAttribute(9, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.SettingName));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
		}
		else
		{
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(10);
			__builder.AddAttribute(11, "Label", "Setting Name");
			__builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			// The tooltip wraps both the disabled editor and its validation message, so they
			// render as its child content alongside the fixed message text.
			__builder2.OpenComponent<Breezer.Web.UI.Components.WithToolTip>(13);
			__builder2.AddAttribute(14, "Message", "Cannot edit existing Setting Name");
			__builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
			__builder3.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(16);
			// Disabled is a constant true here, but the shown text still comes from
			// Value.SettingName on each render, so a name changed elsewhere on the model is
			// reflected.
			__builder3.AddAttribute(17, "Disabled", true);
			__builder3.AddAttribute(18, "Value", Value.SettingName);
			__builder3.AddAttribute(19, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.SettingName = __value, Value.SettingName)));
			__builder3.AddAttribute(20, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.SettingName));
			__builder3.CloseComponent();
			__builder3.AddMarkupContent(21, "\r\n\t\t\t");
			// Kept in this branch too and bound to the same expression, so both branches give
			// SettingName a validation message.
			__builder3.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(22);
			__builder3.AddAttribute(23, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.SettingName));
			__builder3.CloseComponent();
		}));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
		}
			// The fields from here on render the same way whatever Id holds. Their sequence
			// numbers start at 24, after both branches, so they keep stable positions whichever
			// branch ran.
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(24);
			__builder.AddAttribute(25, "Label", "Display Name");
			__builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(27);
			__builder2.AddAttribute(28, "Value", Value.DisplayName);
			__builder2.AddAttribute(29, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.DisplayName = __value, Value.DisplayName)));
			__builder2.AddAttribute(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DisplayName));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(31, "\r\n\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(32);
			__builder2.AddAttribute(33, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DisplayName));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(34, "\r\n\r\n");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(35);
			// GroupName is free text; nothing in this component checks it against existing groups.
			__builder.AddAttribute(36, "Label", "Group Name");
			__builder.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(38);
			__builder2.AddAttribute(39, "Value", Value.GroupName);
			__builder2.AddAttribute(40, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.GroupName = __value, Value.GroupName)));
			__builder2.AddAttribute(41, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.GroupName));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(42, "\r\n\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(43);
			__builder2.AddAttribute(44, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.GroupName));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(45, "\r\n\r\n");
			// Wraps the source series, display units and default value fields in one row element;
			// the attribute added next is set on that element only.
			__builder.OpenElement(46, "editor-for-settings-tripple-row");
			__builder.AddAttribute(47, "b-svy9eiuqji");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(48);
			__builder.AddAttribute(49, "Label", "Source Series");
			__builder.AddAttribute(50, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			// SourceSeries is a DataSeriesSummaryModel from the common models namespace; the
			// editor and the validation message are both typed on it, so their expressions match
			// the property type.
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<SyriTec.DataViewer.Common.Models.DataSeriesSummaryModel>>(51);
			__builder2.AddAttribute(52, "Value", Value.SourceSeries);
			// Picking a series replaces the reference in Value.SourceSeries on the model object;
			// the previous one is simply overwritten.
			__builder2.AddAttribute(53, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SyriTec.DataViewer.Common.Models.DataSeriesSummaryModel>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.SourceSeries = __value, Value.SourceSeries)));
			__builder2.AddAttribute(54, "ValueExpression", (System.Linq.Expressions.Expression<Func<SyriTec.DataViewer.Common.Models.DataSeriesSummaryModel>>)(() => Value.SourceSeries));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(55, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<SyriTec.DataViewer.Common.Models.DataSeriesSummaryModel>>(56);
			__builder2.AddAttribute(57, "For", (System.Linq.Expressions.Expression<Func<SyriTec.DataViewer.Common.Models.DataSeriesSummaryModel>>)(() => Value.SourceSeries));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(58, "\r\n\r\n\t");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(59);
			__builder.AddAttribute(60, "Label", "DisplayUnits");
			__builder.AddAttribute(61, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(62);
			// DisplayUnits and DefaultValue are both plain strings, so whatever is entered is
			// stored as typed, with no conversion or parsing in this component.
			__builder2.AddAttribute(63, "Value", Value.DisplayUnits);
			__builder2.AddAttribute(64, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.DisplayUnits = __value, Value.DisplayUnits)));
			__builder2.AddAttribute(65, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DisplayUnits));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(66, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(67);
			__builder2.AddAttribute(68, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DisplayUnits));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(69, "\r\n\r\n\t");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(70);
			__builder.AddAttribute(71, "Label", "DefaultValue");
			__builder.AddAttribute(72, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(73);
			__builder2.AddAttribute(74, "Value", Value.DefaultValue);
			__builder2.AddAttribute(75, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Value.DefaultValue = __value, Value.DefaultValue)));
			__builder2.AddAttribute(76, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DefaultValue));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(77, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(78);
			__builder2.AddAttribute(79, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.DefaultValue));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			// Closes the row element opened for the three fields; it is the last element of the
			// form.
			__builder.CloseElement();
		}
	}
}
