/*
 * Renders the edit form for a clinical report setting model. It has two setting pickers (Setting
 * and SecondarySetting), then a row with CustomName and DisplayOrder, then a row with two boolean
 * option toggles. Every field follows one pattern: a labelled FormField whose child gets the
 * current property value, a callback that assigns the edited value back onto the object in Value,
 * and a lambda naming the property. The validation message beside the field reuses that lambda.
 * Edits change that object in place, and this editor's own ValueChanged is never raised.
 */
using System;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Setting
{
	[Authorize]
	public class EditorForClinicalReportSetting : Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<ClinicalReportSettingEditRetrieveModel>
	{
		/// <summary>
		/// Every field reads base.Value directly, so Value must be non-null before rendering, or
		/// the first access to Value.Setting throws. Sequence numbers run from 0 to 66 in source
		/// order, with nested fragments numbered inline. Each must stay tied to its position so
		/// diffs line up across renders.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(0);
			__builder.AddAttribute(1, "Label", "Setting");
			__builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<SettingMappingSummaryModel>>(3);
			__builder2.AddAttribute(4, "Value", base.Value.Setting);
			// A new pick replaces Value.Setting on the model object itself. Setting and
			// SecondarySetting are bound independently, so nothing here stops both holding the
			// same choice.
			__builder2.AddAttribute(5, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SettingMappingSummaryModel>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.Setting = __value, base.Value.Setting)));
			__builder2.AddAttribute(6, "ValueExpression", (System.Linq.Expressions.Expression<Func<SettingMappingSummaryModel>>)(() => Value.Setting));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(7, "\r\n\t");
			// The generic argument matches the property type, so the For expression type-checks
			// against Value.Setting.
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<SettingMappingSummaryModel>>(8);
			__builder2.AddAttribute(9, "For", (System.Linq.Expressions.Expression<Func<SettingMappingSummaryModel>>)(() => Value.Setting));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			// The markup between fields is whitespace only and carries no data.
			__builder.AddMarkupContent(10, "\r\n\r\n");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(11);
			__builder.AddAttribute(12, "Label", "Secondary Setting");
			__builder.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<SettingMappingSummaryModel>>(14);
			__builder2.AddAttribute(15, "Value", base.Value.SecondarySetting);
			__builder2.AddAttribute(16, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<SettingMappingSummaryModel>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.SecondarySetting = __value, base.Value.SecondarySetting)));
			__builder2.AddAttribute(17, "ValueExpression", (System.Linq.Expressions.Expression<Func<SettingMappingSummaryModel>>)(() => Value.SecondarySetting));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(18, "\r\n\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<SettingMappingSummaryModel>>(19);
			__builder2.AddAttribute(20, "For", (System.Linq.Expressions.Expression<Func<SettingMappingSummaryModel>>)(() => Value.SecondarySetting));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(21, "\r\n\r\n");
			// Groups the Custom Name and Display Order fields into one row element; the attribute
			// on the next line is the same one set on the toggle row further down.
			__builder.OpenElement(22, "display-order-name-row");
			__builder.AddAttribute(23, "b-33pgxyji94");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(24);
			__builder.AddAttribute(25, "Label", "Custom Name");
			__builder.AddAttribute(26, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(27);
			__builder2.AddAttribute(28, "Value", base.Value.CustomName);
			__builder2.AddAttribute(29, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.CustomName = __value, base.Value.CustomName)));
			__builder2.AddAttribute(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.CustomName));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(31, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<string>>(32);
			__builder2.AddAttribute(33, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Value.CustomName));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(34, "\r\n\t");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(35);
			__builder.AddAttribute(36, "Label", "Display Order");
			__builder.AddAttribute(37, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			// DisplayOrder is an int, so the editor is typed EditorFor<int>; no range or
			// uniqueness is checked in this component, so negative or repeated orders are accepted
			// here.
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<int>>(38);
			__builder2.AddAttribute(39, "Value", base.Value.DisplayOrder);
			__builder2.AddAttribute(40, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.DisplayOrder = __value, base.Value.DisplayOrder)));
			__builder2.AddAttribute(41, "ValueExpression", (System.Linq.Expressions.Expression<Func<int>>)(() => Value.DisplayOrder));
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(42, "\r\n\t\t");
			__builder2.OpenComponent<Breezer.Web.UI.Components.Forms.Validate.ValidationMessage<int>>(43);
			__builder2.AddAttribute(44, "For", (System.Linq.Expressions.Expression<Func<int>>)(() => Value.DisplayOrder));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.CloseElement();
			__builder.AddMarkupContent(45, "\r\n\r\n");
			// The second row holds the two boolean toggles; unlike the text and picker fields
			// above, neither has a validation message.
			__builder.OpenElement(46, "toggle-row");
			__builder.AddAttribute(47, "b-33pgxyji94");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(48);
			__builder.AddAttribute(49, "Label", "Include In Summary");
			__builder.AddAttribute(50, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.OpenComponent<OptionToggle>(51);
			// "Include" and "Exclude" are the two choices offered for IncludeInSummary; the bound
			// value is a plain bool, so there is no third, unset state.
			__builder2.AddAttribute(52, "EnabledOption", "Include");
			__builder2.AddAttribute(53, "DisabledOption", "Exclude");
			__builder2.AddAttribute(54, "Value", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(base.Value.IncludeInSummary)));
			__builder2.AddAttribute(55, "ValueChanged", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.IncludeInSummary = __value, base.Value.IncludeInSummary)))));
			__builder2.AddAttribute(56, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<bool>>>(() => Value.IncludeInSummary));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			__builder.AddMarkupContent(57, "\r\n\r\n\t ");
			__builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(58);
			__builder.AddAttribute(59, "Label", "Syritec Only");
			__builder.AddAttribute(60, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			// True means the setting is shown only to Syritec users, false means all users; the
			// labels carry that meaning, not the property name alone.
			__builder2.OpenComponent<OptionToggle>(61);
			__builder2.AddAttribute(62, "EnabledOption", "Syritec Only");
			__builder2.AddAttribute(63, "DisabledOption", "All Users");
			// TypeCheck<bool> fixes the attribute type and passes the flag through unchanged.
			__builder2.AddAttribute(64, "Value", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(base.Value.SyritecOnly)));
			// As with IncludeInSummary, the change lands on the model in place and is not
			// forwarded through this editor's ValueChanged.
			__builder2.AddAttribute(65, "ValueChanged", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => base.Value.SyritecOnly = __value, base.Value.SyritecOnly)))));
			__builder2.AddAttribute(66, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<Func<bool>>>(() => Value.SyritecOnly));
			__builder2.CloseComponent();
		}));
			__builder.CloseComponent();
			// Closes the toggle row; the CustomName/DisplayOrder row was closed before it, so the
			// two rows are siblings.
			__builder.CloseElement();
		}
	}
}
