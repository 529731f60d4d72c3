/*
 * Shows a modal form for editing the lower and upper bounds of a plot's vertical zoom, and checks
 * that the lower bound stays below the upper. OnInitialized wraps the passed-in model in an
 * EditContext and hooks a custom validation handler. The two editors write directly into that
 * model object, so the caller's instance changes as soon as an editor reports a new value. On a
 * valid submit, UpdateZoom hands the pair to OnRangeUpdate and closes the cascaded modal instance.
 */
using Blazored.Modal;
using SyriTec.DataViewer.Web.UI.Pages.Report.Models;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using ValidationMessageStore = Microsoft.AspNetCore.Components.Forms.ValidationMessageStore;
using Breezer.Web.UI.Components.Forms.EditorFor;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportPlotVerticalZoomEditModal : ComponentBase
{
	[CascadingParameter] public BlazoredModalInstance ModalInstance { protected get; set; } = default!;

	[Parameter]
	public ClinicalReportPlotVerticalZoomEditModel Model { protected get; set; } = default!;

	/// <summary>
	/// Receives (min, max) only after validation has passed. It is a plain Action rather than an
	/// EventCallback, so invoking it does not re-render the parent by itself.
	/// </summary>
	[Parameter] public Action<double, double> OnRangeUpdate { protected get; set; } = default!;

	private EditContext editContext = default!;
	/// <summary>
	/// Holds the Min/Max errors raised by HandleValidationRequested, and is tied to editContext so
	/// the form's validation state counts them.
	/// </summary>
	private ValidationMessageStore messageStore = default!;

	protected override void OnInitialized()
	{
		// The context must exist before the first render, because the EditForm is given this
		// EditContext rather than a Model.
		editContext = new(Model);
		editContext.OnValidationRequested += HandleValidationRequested;

		messageStore = new(editContext);

		StateHasChanged();
	}

	/// <summary>
	/// Runs on every validation request, including submit. Old messages are cleared first so that a
	/// corrected range stops blocking the submit. Example: Min 10 and Max 10 fail (10 &gt;= 10) and
	/// both fields get a message, while Min 9 and Max 10 add nothing and the form is valid.
	/// </summary>
	private void HandleValidationRequested(object? sender, ValidationRequestedEventArgs args)
	{
		messageStore?.Clear();

		if (Model.Min >= Model.Max)
		{
			messageStore.Add(() => Model.Min, "Min must be less than Max");
			messageStore.Add(() => Model.Max, "Max must be greater than Min");
		}
	}

	/// <summary>
	/// Reached only through OnValidSubmit, so Min is strictly less than Max here.
	/// </summary>
	private void UpdateZoom()
	{
		OnRangeUpdate.Invoke(Model.Min, Model.Max);
		ModalInstance.CloseAsync();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "clinical-report-plot-vertical-zoom-edit-modal");
		builder.AddAttribute(1, "b-hlkrdgyjnp");
		builder.OpenComponent<EditForm>(2);
		builder.AddAttribute(3, "EditContext", editContext);
		builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateZoom));
		builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
		{
			formBuilder.OpenElement(6, "form-container");
			formBuilder.AddAttribute(7, "b-hlkrdgyjnp");
			formBuilder.OpenElement(8, "min-max-row");
			formBuilder.AddAttribute(9, "b-hlkrdgyjnp");

			formBuilder.OpenComponent<FormField>(10);
			formBuilder.AddAttribute(11, "Id", "Min");
			formBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(fieldBuilder =>
			{
				fieldBuilder.AddMarkupContent(13, "<form-field-header b-hlkrdgyjnp><label for=\"Min\" b-hlkrdgyjnp>Min Value</label></form-field-header>\r\n\t\t\t\t\t");
				fieldBuilder.OpenComponent<EditorFor<double>>(14);
				fieldBuilder.AddAttribute(15, "Value", Model.Min);
				fieldBuilder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) =>
				{
					Model.Min = value;
				}));
				// Names Model.Min as the bound field, which is the same expression the validation
				// handler files the Min message under.
				fieldBuilder.AddAttribute(17, "ValueExpression", (Expression<Func<double>>)(() => Model.Min));
				fieldBuilder.CloseComponent();
			}));
			formBuilder.CloseComponent();
			formBuilder.AddMarkupContent(18, "\r\n\r\n\t\t\t\t");

			formBuilder.OpenComponent<FormField>(19);
			formBuilder.AddAttribute(20, "Id", "Max");
			formBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(fieldBuilder =>
			{
				fieldBuilder.AddMarkupContent(22, "<form-field-header b-hlkrdgyjnp><label for=\"Max\" b-hlkrdgyjnp>Max Value</label></form-field-header>\r\n\t\t\t\t\t");
				fieldBuilder.OpenComponent<EditorFor<double>>(23);
				fieldBuilder.AddAttribute(24, "Value", Model.Max);
				fieldBuilder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) =>
				{
					Model.Max = value;
				}));
				// Names Model.Max as the bound field, matching the Max message and the
				// ValidationMessage below.
				fieldBuilder.AddAttribute(26, "ValueExpression", (Expression<Func<double>>)(() => Model.Max));
				fieldBuilder.CloseComponent();
			}));
			formBuilder.CloseComponent();

			formBuilder.CloseElement();
			formBuilder.AddMarkupContent(27, "\r\n\t\t\t");
			// Only the Max message is displayed, although the Min message still counts against the
			// Min field in the edit context.
			formBuilder.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationMessage<double>>(28);
			formBuilder.AddAttribute(29, "For", (Expression<Func<double>>)(() => Model.Max));
			formBuilder.CloseComponent();
			formBuilder.AddMarkupContent(30, "\r\n\r\n\t\t\t");
			formBuilder.AddMarkupContent(31, "<button class=\"button confirm\" type=\"submit\" b-hlkrdgyjnp>Update Range</button>");
			formBuilder.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();
	}
}
