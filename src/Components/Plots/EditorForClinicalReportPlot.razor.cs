/*
 * Builds the edit form body for a clinical report plot. The first row pairs Name with Display
 * Order, the second pairs the primary and syritec-only toggles, and the series list comes last.
 * Each scalar field is a FormField whose child fragment binds an editor to one property of Value
 * through Value, ValueChanged and ValueExpression, then adds a ValidationMessage for the same
 * property expression. The series list edits Value.DataPlotSeries in place and re-renders this
 * editor through StateHasChanged.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.UI.Components.Forms.EditorFor;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using Breezer.Web.UI.Components.Forms;

namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[Authorize]
public class EditorForClinicalReportPlot : EditorFor<ClinicalReportPlotEditRetrieveModel>
{
    private const string CssScope = "b-t9ogv7o1qd";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "editor-for-clinical-report-plot-double-row");
        // Only the first row gets the with-number class; the second row has no class attribute.
        builder.AddAttribute(1, "class", "with-number");
        builder.AddAttribute(2, CssScope);
        builder.OpenComponent<FormField>(3);
        builder.AddAttribute(4, "Label", "Name");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildNameField);
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\r\n\t ");
        builder.OpenComponent<FormField>(14);
        builder.AddAttribute(15, "Label", "Display Order");
        builder.AddAttribute(16, "ChildContent", (RenderFragment)BuildDisplayOrderField);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(24, "\r\n ");

        builder.OpenElement(25, "editor-for-clinical-report-plot-double-row");
        builder.AddAttribute(26, CssScope);
        builder.OpenComponent<FormField>(27);
        builder.AddAttribute(28, "Label", "Is Primary");
        builder.AddAttribute(29, "ChildContent", (RenderFragment)BuildIsPrimaryField);
        builder.CloseComponent();
        builder.AddMarkupContent(39, "\r\n\t ");
        builder.OpenComponent<FormField>(40);
        builder.AddAttribute(41, "Label", "Is Syritec Only");
        builder.AddAttribute(42, "ChildContent", (RenderFragment)BuildIsSyritecOnlyField);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(52, "\r\n\r\n ");

        // No Label is passed, so the series field relies on the list's own Plot Series heading.
        builder.OpenComponent<FormField>(53);
        builder.AddAttribute(54, "ChildContent", (RenderFragment)BuildSeriesField);
        builder.CloseComponent();
    }

    private void BuildNameField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditorFor<string>>(6);
        builder.AddAttribute(7, "Value", Value.Name);
        // ValueChanged writes the edited text straight into the model. ValueExpression and the
        // ValidationMessage For expression name the same property, and that shared field identity
        // is how validation messages are matched to this input.
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Value.Name = value));
        builder.AddAttribute(9, "ValueExpression", (Expression<Func<string>>)(() => Value.Name));
        builder.CloseComponent();
        builder.AddMarkupContent(10, "\r\n\t\t ");
        builder.OpenComponent<ValidationMessage<string>>(11);
        builder.AddAttribute(12, "For", (Expression<Func<string>>)(() => Value.Name));
        builder.CloseComponent();
    }

    private void BuildDisplayOrderField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditorFor<int>>(17);
        builder.AddAttribute(18, "Value", Value.DisplayOrder);
        // Same binding pattern as Name, applied to the integer DisplayOrder property.
        builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Value.DisplayOrder = value));
        builder.AddAttribute(20, "ValueExpression", (Expression<Func<int>>)(() => Value.DisplayOrder));
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\r\n\t\t ");
        builder.OpenComponent<ValidationMessage<int>>(22);
        builder.AddAttribute(23, "For", (Expression<Func<int>>)(() => Value.DisplayOrder));
        builder.CloseComponent();
    }

    private void BuildIsPrimaryField(RenderTreeBuilder builder)
    {
        // The toggle maps true to "Primary" and false to "Secondary".
        builder.OpenComponent<OptionToggle>(30);
        builder.AddAttribute(31, "EnabledOption", "Primary");
        builder.AddAttribute(32, "DisabledOption", "Secondary");
        builder.AddAttribute(33, "Value", Value.IsPrimary);
        builder.AddAttribute(34, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Value.IsPrimary = value));
        builder.AddAttribute(35, "ValueExpression", (Expression<Func<bool>>)(() => Value.IsPrimary));
        builder.CloseComponent();
        builder.AddMarkupContent(36, "\r\n\t\t ");
        builder.OpenComponent<ValidationMessage<bool>>(37);
        builder.AddAttribute(38, "For", (Expression<Func<bool>>)(() => Value.IsPrimary));
        builder.CloseComponent();
    }

    private void BuildIsSyritecOnlyField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<OptionToggle>(43);
        // True shows "SyritecOnly" and false "All Users"; these labels are what the list item
        // pills mirror.
        builder.AddAttribute(44, "EnabledOption", "SyritecOnly");
        builder.AddAttribute(45, "DisabledOption", "All Users");
        builder.AddAttribute(46, "Value", Value.IsSyritecOnly);
        // Writes the toggle result directly to IsSyritecOnly, the flag the list item uses to show
        // its Syritec Only pill.
        builder.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Value.IsSyritecOnly = value));
        builder.AddAttribute(48, "ValueExpression", (Expression<Func<bool>>)(() => Value.IsSyritecOnly));
        builder.CloseComponent();
        builder.AddMarkupContent(49, "\r\n\t\t ");
        builder.OpenComponent<ValidationMessage<bool>>(50);
        builder.AddAttribute(51, "For", (Expression<Func<bool>>)(() => Value.IsSyritecOnly));
        builder.CloseComponent();
    }

    private void BuildSeriesField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataPlotSeriesEditableList>(55);
        // Passes the model's list by reference, so adds and removes in the child change
        // Value.DataPlotSeries directly without any ValueChanged callback.
        builder.AddAttribute(56, "Value", Value.DataPlotSeries);
        // StateHasChanged is given as OnRefresh, so each child action re-renders this whole editor
        // and its row counts and values.
        builder.AddAttribute(57, "OnRefresh", (Action)StateHasChanged);
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\r\n\t ");
        // Validation messages are matched to the list property as a whole, not to individual
        // series.
        builder.OpenComponent<ValidationMessage<List<DataPlotSeriesEditRetrieveModel>>>(59);
        builder.AddAttribute(60, "For", (Expression<Func<List<DataPlotSeriesEditRetrieveModel>>>)(() => Value.DataPlotSeries));
        builder.CloseComponent();
    }
}
