/*
 * Collects a patient or controller, a report end time and a time zone in a Blazor modal, then
 * builds a report create model, fetches the report data and closes the modal with both the edit
 * model and the result. Rendering switches between a loading spinner, an error panel and the form,
 * driven by the _loading and _error flags. Choosing a patient, controller or mode refetches the
 * available data date range, resets EndAt and converts the model's times into the cascading report
 * time zone. Time zone changes raised by the cascading state convert the model through an event
 * subscription that Dispose removes. Validation is custom: errors are written into a message store
 * whenever the edit context requests validation.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.Report;
using SyriTec.DataViewer.Web.UI.Components.TimeZone;
using SyriTec.DataViewer.Web.UI.Utilities;
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Mapping;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.UI.Components.Forms.EntitySelect;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportCreateModalEditor : ComponentBase, IDisposable
{
	/// <summary>
	/// True while CreateReport runs; the spinner then replaces the form.
	/// </summary>
	bool _loading = false;
	/// <summary>
	/// True while UpdateMinMaxDateRange fetches a range; it is passed to the duration editor and
	/// disables the submit button.
	/// </summary>
	bool _dateLoading = false;
	/// <summary>
	/// Set when CreateReport throws and cleared only by CreateReport or OnEditReportOnError.
	/// </summary>
	bool _error = false;

	Microsoft.AspNetCore.Components.Forms.EditContext? editContext;

	/// <summary>
	/// Receives the errors added by HandleValidationRequested, which clears it at the start of each
	/// validation pass.
	/// </summary>
	ValidationMessageStore? messageStore;

	[CascadingParameter] public BlazoredModalInstance ModalInstance { get; set; }
	[CascadingParameter] Services.TimeZone.CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; }

	/// <summary>
	/// Optional: when null, OnInitialized creates a new model and copies the cascading time zone
	/// state into it; when supplied, its own time zone state is pushed into the cascading state
	/// instead.
	/// </summary>
	[Parameter] public ClinicalReportEditModel Model { get; set; }

	[Inject] public required SyriTec.DataViewer.Web.Shared.Services.IClinicalReportWebService _reportService { private get; init; }
	[Inject] public required BreezerMapper _breezerMapper { private get; set; }
	[Inject] public required IDateRangeProvider _dataRangeProvider { private get; init; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "clinical-report-create-modal");

		// _loading is checked first, so the spinner wins if both flags are set.
		if (_loading)
		{
			builder.OpenComponent<ModalLoadingSpinner>(1);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(spinner => spinner.AddMarkupContent(0, "<p>Gathering pump data...</p>")));
			builder.CloseComponent();
		}
		else if (_error)
		{
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "error-container");
			builder.AddMarkupContent(5, "<h3>Error loading report...</h3>");
			builder.AddMarkupContent(6, "<p>Check the exception logs for further details.</p>");

			builder.OpenElement(7, "div");
			builder.AddAttribute(8, "class", "error-button-container");

			builder.OpenElement(9, "button");
			builder.AddAttribute(10, "class", "button confirm");
			// Clears both flags and returns to the form with Model unchanged, so the user can
			// adjust and resubmit.
			builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnEditReportOnError));
			builder.AddContent(12, "Edit Report");
			builder.CloseElement();

			builder.OpenElement(13, "button");
			builder.AddAttribute(14, "class", "button confirm");
			builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await ModalInstance.CancelAsync()));
			builder.AddContent(16, "Close");
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.OpenComponent<EditForm>(17);
			builder.AddAttribute(18, "EditContext", editContext);
			builder.AddAttribute(19, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, CreateReport));
			// The form's context argument is ignored; BuildForm reads Model and the component's
			// fields directly.
			builder.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)(context => BuildForm));
			builder.CloseComponent();
		}

		builder.CloseElement();
	}

	void BuildForm(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "form-container");

		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "patient-controller-container");
		builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(3);
		builder.AddAttribute(4, "Id", "patient-controller-identifier");
		builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildPatientControllerField);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "end-time-selector");
		builder.OpenComponent<EditorForReportDuration>(8);
		builder.AddAttribute(9, "ReportTimeFrame", Model.Timeframe);
		builder.AddAttribute(10, "DateLoading", _dateLoading);
		builder.CloseComponent();
		builder.OpenComponent<ValidationMessage<DateTime>>(11);
		// The message for EndAt is produced by HandleValidationRequested when EndAt falls before
		// the known data range start.
		builder.AddAttribute(12, "For", (Expression<Func<DateTime>>)(() => Model.Timeframe.EndAt));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "time-zone-selector");
		builder.OpenComponent<Breezer.Web.UI.Components.Forms.FormField>(15);
		builder.AddAttribute(16, "Id", "time-zone-selector");
		builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildTimeZoneField);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(18, "button");
		builder.AddAttribute(19, "class", "button confirm");
		builder.AddAttribute(20, "type", "submit");
		// Stays disabled while UpdateMinMaxDateRange is in progress, so a submit cannot happen
		// before EndAt and the range are set.
		builder.AddAttribute(21, "disabled", _dateLoading);
		builder.AddMarkupContent(22, "Create Report <i class=\"fa-solid fa-arrow-right\"></i>");
		builder.CloseElement();

		builder.CloseElement();
	}

	void BuildPatientControllerField(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "form-field-header");
		builder.OpenElement(1, "label");
		builder.AddAttribute(2, "for", "patient-controller-identifier");
		// The label follows UsePatient, while the toggle holds the inverse: UsePatient true gives
		// Value false, which shows the Patient option.
		builder.AddContent(3, Model.UsePatient ? "Patient Identifier" : "Controller Identifier");
		builder.CloseElement();
		builder.OpenComponent<OptionToggle>(4);
		builder.AddAttribute(5, "Value", !Model.UsePatient);
		builder.AddAttribute(6, "Thin", true);
		builder.AddAttribute(7, "DisabledOption", "Patient");
		builder.AddAttribute(8, "EnabledOption", "Controller");
		builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, UsePatientChanged));
		builder.CloseComponent();
		builder.CloseElement();

		// Only the active mode's selector is rendered; the other selection stays in Model and is
		// reused when UsePatientChanged switches back.
		if (Model.UsePatient)
		{
			builder.OpenComponent<SelectForEntityModel<Shared.Models.PatientSummaryModel, KeywordsFilterModel>>(10);
			builder.AddAttribute(11, "Value", Model.Patient);
			builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<Shared.Models.PatientSummaryModel>(this, PatientChanged));
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<Shared.Models.PatientSummaryModel>>(13);
			builder.AddAttribute(14, "For", (Expression<Func<Shared.Models.PatientSummaryModel>>)(() => Model.Patient));
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<SelectForEntityModel<Shared.Models.Controllers.ControllerModel, KeywordsFilterModel>>(15);
			builder.AddAttribute(16, "Value", Model.Controller);
			builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<Shared.Models.Controllers.ControllerModel>(this, ControllerChanged));
			builder.CloseComponent();
			builder.OpenComponent<ValidationMessage<Shared.Models.Controllers.ControllerModel>>(18);
			builder.AddAttribute(19, "For", (Expression<Func<Shared.Models.Controllers.ControllerModel>>)(() => Model.Controller));
			builder.CloseComponent();
		}
	}

	void BuildTimeZoneField(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<form-field-header><label for=\"time-zone-selector\">Time Zone</label></form-field-header>");
		builder.OpenComponent<SelectForDateTimeZone>(1);
		// Shows the cascading state's current zone; a pick goes through OnTimeZoneSelected, which
		// sets it as a custom zone.
		builder.AddAttribute(2, "Value", CascadingReportTimeZoneState.TimeZone);
		builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<NodaTime.DateTimeZone>(this, OnTimeZoneSelected));
		builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		if (Model == null)
		{
			Model = new ClinicalReportEditModel();

			Model.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;
		}
		else
		{
			CascadingReportTimeZoneState.SetReportTimeZoneState(Model.ReportTimeZoneState, true);
		}

		editContext = new(Model);
		editContext.OnValidationRequested += HandleValidationRequested;
		messageStore = new(editContext);

		// Unsubscribed in Dispose so the cascading state stops calling into this component after
		// it is removed.
		CascadingReportTimeZoneState.TimeZoneChanged += OnTimeZoneChanged;

		StateHasChanged();
	}

	/// <summary>
	/// Patient mode needs a patient that has a controller; controller mode needs a controller. In
	/// either mode, EndAt may not precede the fetched range start when a range is known.
	/// </summary>
	void HandleValidationRequested(object? sender, ValidationRequestedEventArgs args)
	{
		// Clear existing errors
		messageStore?.Clear();

		if (Model.UsePatient)
		{
			if (Model.Patient == null)
			{
				messageStore!.Add(() => Model.Patient, $"Patient must be selected.");
			}
			else if (Model.Patient.Controller == null)
			{
				messageStore!.Add(() => Model.Patient, $"Patient must have a controller.");
			}
		}
		else
		{
			if (Model.Controller == null)
			{
				messageStore!.Add(() => Model.Controller, $"Controller must be selected.");
			}
		}

		// Validate EndAt
		if (Model.Timeframe.MinMaxDateRange != null && Model.Timeframe.EndAt < Model.Timeframe.MinMaxDateRange.StartDate)
		{
			// For example, if data starts on a given day and EndAt is set to the day before, this
			// message appears under the end time field.
			messageStore!.Add(() => Model.Timeframe.EndAt, $"No controller data exists before {Model.Timeframe.MinMaxDateRange.StartDate:G}.");
		}
	}

	/// <summary>
	/// InvokeAsync is not awaited, so the handler returns at once while the range fetch runs and
	/// re-renders on its own.
	/// </summary>
	private void ControllerChanged(Shared.Models.Controllers.ControllerModel controller)
	{
		Model.Controller = controller;
		Model.UsePatient = false;

		StateHasChanged();

		InvokeAsync(() => UpdateMinMaxDateRange(controller, true));
	}
	private void PatientChanged(Shared.Models.PatientSummaryModel patient)
	{
		Model.Patient = patient;
		Model.UsePatient = true;

		StateHasChanged();

		// A patient with no controller, or a cleared patient, passes null; the range is then
		// cleared and nothing is fetched.
		InvokeAsync(() => UpdateMinMaxDateRange(patient?.Controller, true));
	}

	/// <summary>
	/// The argument is the toggle value, where true means Controller; the range is refetched for
	/// whichever selection becomes active.
	/// </summary>
	void UsePatientChanged(bool useController)
	{
		Model.UsePatient = !useController;
		StateHasChanged();

		InvokeAsync(() => UpdateMinMaxDateRange(useController ? Model.Controller : Model.Patient?.Controller, true));
	}

	private async Task UpdateMinMaxDateRange(Shared.Models.Controllers.ControllerModel? controller, bool alwaysSet = false)
	{
		// Cleared first so validation and the duration editor never use the previous selection's
		// range, including when no controller is given.
		Model.Timeframe.MinMaxDateRange = null;

		if (controller == null)
		{
			return;
		}

		_dateLoading = true;
		// Drops any custom zone before fetching; SetTimeZonesForController sets the zones for the
		// new controller afterwards.
		CascadingReportTimeZoneState.SetCustomTimeZone(null);
		StateHasChanged();

		Model.Timeframe.MinMaxDateRange = await _dataRangeProvider.GetControllerDataRangeForReport(controller.Id);

		if (Model.Timeframe.MinMaxDateRange == null)
		{
			Console.WriteLine($"No data found for controller with id {controller.Id}");
		}

		// Every caller here passes alwaysSet true, so EndAt is reset on each selection; otherwise
		// only MaximumAvailable would reset it. With no range, EndAt falls back to the current UTC
		// time.
		if (alwaysSet || Model.Timeframe.ReportDateRangeType == Common.Enums.ReportDateRangeType.MaximumAvailable)
		{
			Model.Timeframe.EndAt = Model.Timeframe.MinMaxDateRange?.EndDate ?? DateTime.UtcNow;
		}

		// Convert Times to new Zone
		Model = Model.ToTimeZone(CascadingReportTimeZoneState.TimeZone);
		// ToTimeZone's result replaces Model, so the cascading time zone state is copied onto it
		// again.
		Model.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;

		await CascadingReportTimeZoneState.SetTimeZonesForController(controller);

		_dateLoading = false;
		StateHasChanged();
	}

	private void OnTimeZoneSelected(NodaTime.DateTimeZone timeZone)
	{
		CascadingReportTimeZoneState.SetCustomTimeZone(timeZone);
		StateHasChanged();
	}

	/// <summary>
	/// Passes the previous zone as well as the new one to ToTimeZone, then copies the cascading
	/// state onto the model it returns.
	/// </summary>
	private void OnTimeZoneChanged(object? sender, EventArgs e)
	{
		// Convert Times to new Zone
		Model = Model.ToTimeZone(timeZone: CascadingReportTimeZoneState.TimeZone, previousTimeZone: CascadingReportTimeZoneState.PreviousTimeZone);
		Model.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;

		StateHasChanged();
	}

	void OnEditReportOnError()
	{
		// Back to the form
		_loading = false;
		_error = false;
		StateHasChanged();
	}

	/// <summary>
	/// Runs only after a valid submit. On success the modal closes with the tuple (Model,
	/// dataResult). Any exception from mapping, fetching or closing shows the error panel and keeps
	/// Model for another attempt.
	/// </summary>
	async Task CreateReport()
	{
		_loading = true;
		_error = false;

		StateHasChanged();
		try
		{
			var createModel = await _breezerMapper.Map<ClinicalReportEditModel, ClinicalReportCreateModel>(Model);

			var dataResult = await _reportService.GetData(createModel);

			// The parent/ancestor clinical report editor should handle a 'Result' modal closing with a customised editmodel
			await ModalInstance.CloseAsync(ModalResult.Ok((Model, dataResult)));

			_loading = false;
			StateHasChanged();
		}
		catch (Exception)
		{
			_error = true;
			_loading = false;
			StateHasChanged();
		}
	}

	/// <summary>
	/// Both handlers are detached; the null checks cover a component disposed before OnInitialized
	/// created the edit context.
	/// </summary>
	public void Dispose()
	{
		if (editContext != null)
		{
			editContext.OnValidationRequested -= HandleValidationRequested;
		}

		if (CascadingReportTimeZoneState != null)
		{
			CascadingReportTimeZoneState.TimeZoneChanged -= OnTimeZoneChanged;
		}
	}
}
