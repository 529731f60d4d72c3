/*
 * Renders the header block of a clinical report as a Blazor component: a time zone picker, the
 * patient and controller identifiers, the report's start and end moments, the timeframe label and
 * the implant date. Report data and the shared time zone state arrive as cascading parameters,
 * while Duration is supplied by the parent. BuildRenderTree writes the render tree by hand and
 * calls AddTextField and AddMoment. These helpers wrap their output in regions so they can number
 * their frames from zero. Choosing a zone in the picker writes it back into the shared state, and
 * the new zone then feeds the start and end conversion.
 */
namespace SyriTec.DataViewer.Web.UI.Pages.Report;

using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Components.TimeZone;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Web.UI.Utilities;

using Breezer.Utilities;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using NodaTime;
using SyriTec.DataViewer.Common.Enums;

[Authorize]
public class ClinicalReportConfiguration : ComponentBase
{
	/// <summary>
	/// Added as a valueless attribute to every element, including inside the raw markup strings, so
	/// styles keyed on it match; an element emitted without it would not be styled.
	/// </summary>
	private const string ScopeAttribute = "b-kf1yg45t8k";

	[CascadingParameter]
	public ClinicalReportDataResult Data { get; set; }

	[CascadingParameter]
	public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; }

	[Parameter, EditorRequired]
	public required ReportDuration Duration { get; set; }

	/// <summary>
	/// Falls back to placeholder text only when the identifier is null; Data and PatientData
	/// themselves must be non-null.
	/// </summary>
	private string PatientId => Data.PatientData.Identifier ?? "No patient found";

	private string ControllerId => Data.PatientData.ControllerSerialNumber ?? "No controller found";

	private string ImplantDate
	{
		get
		{
			// Shows "-" unless both an implant date and its zone id exist, since the zone id is
			// needed to resolve the zone used for formatting.
			if (Data.PatientData.ImplantDateInfo is null ||
				!Data.PatientData.ImplantDateInfo.ImplantDate.HasValue ||
				Data.PatientData.ImplantDateInfo?.ImplantDateTimeZoneId is null)
			{
				return "-";
			}

			return Data.PatientData.ImplantDateInfo.ImplantDate
				?.ToSyritecStringFormat
				(
					SyritecTimeZoneProvider.GetTimeZoneFor(Data.PatientData.ImplantDateInfo.ImplantDateTimeZoneId),
					true,
					false
				);
		}
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Both endpoints are converted into the currently selected report zone, so the displayed
		// times follow the picker.
		var startAt = Data.StartAt.ToTimeZone(CascadingReportTimeZoneState.TimeZone, null);
		var endAt = Data.EndAt.ToTimeZone(CascadingReportTimeZoneState.TimeZone, null);

		builder.OpenElement(0, "report-configuration");
		builder.AddAttribute(1, ScopeAttribute);

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "timezone");
		builder.AddAttribute(4, ScopeAttribute);
		AddHeader(builder, 5, "Time Zone");
		builder.OpenComponent<SelectForDateTimeZone>(6);
		builder.AddAttribute(7, "Value", CascadingReportTimeZoneState.TimeZone);
		// The callback stores the chosen zone in the cascading state rather than in a field; this
		// component keeps no zone of its own.
		builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<DateTimeZone>(this, (DateTimeZone tz) => CascadingReportTimeZoneState.SetCustomTimeZone(tz)));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(9, "report-configuration-details");
		builder.AddAttribute(10, ScopeAttribute);

		AddTextField(builder, 11, "patient", "Patient ID", PatientId);
		AddTextField(builder, 12, "controller", "Controller ID", ControllerId);

		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "date");
		builder.AddAttribute(15, ScopeAttribute);
		AddHeader(builder, 16, "Date");
		builder.OpenElement(17, "p");
		builder.AddAttribute(18, ScopeAttribute);
		// "hh" gives a 12-hour clock and "tt" the AM/PM designator, so in an en-US culture 14:05
		// renders as "02:05" with a superscript "PM".
		AddMoment(builder, 19, startAt.ToString("hh:mm"), startAt.ToString("tt"), startAt.ToString("d MMM yyyy"));
		builder.AddMarkupContent(20, $" <span {ScopeAttribute}>to</span> ");
		AddMoment(builder, 21, endAt.ToString("hh:mm"), endAt.ToString("tt"), endAt.ToString("d MMM yyyy"));
		builder.CloseElement();
		builder.CloseElement();

		AddTextField(builder, 22, "timeframe", "Timeframe", Duration.GetDescription());
		AddTextField(builder, 23, "implant-date", "Implant Date", ImplantDate);

		builder.CloseElement();
		builder.CloseElement();
	}

	private static void AddHeader(RenderTreeBuilder builder, int sequence, string text)
	{
		// The header text is spliced into raw markup without encoding, and every caller passes a
		// literal label.
		builder.AddMarkupContent(sequence, $"<p class=\"header\" {ScopeAttribute}>{text}</p>");
	}

	private static void AddTextField(RenderTreeBuilder builder, int sequence, string cssClass, string header, string value)
	{
		// The region gives this helper its own sequence space, so its numbers 0 to 6 don't clash
		// with the caller's; each call site still needs a distinct outer sequence.
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", cssClass);
		builder.AddAttribute(2, ScopeAttribute);
		AddHeader(builder, 3, header);
		builder.OpenElement(4, "p");
		builder.AddAttribute(5, ScopeAttribute);
		// AddContent writes the value as encoded text, so patient and controller identifiers are
		// never parsed as markup.
		builder.AddContent(6, value);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseRegion();
	}

	/// <summary>
	/// Emits a time element with the meridiem as a superscript, then a separate date element, all
	/// within one region.
	/// </summary>
	private static void AddMoment(RenderTreeBuilder builder, int sequence, string time, string meridiem, string date)
	{
		builder.OpenRegion(sequence);
		builder.OpenElement(0, "time");
		builder.AddAttribute(1, ScopeAttribute);
		builder.AddContent(2, time);
		builder.AddMarkupContent(3, " ");
		builder.OpenElement(4, "sup");
		builder.AddAttribute(5, ScopeAttribute);
		builder.AddContent(6, meridiem);
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(7, " ");
		builder.OpenElement(8, "date");
		builder.AddAttribute(9, ScopeAttribute);
		builder.AddContent(10, date);
		builder.CloseElement();
		builder.CloseRegion();
	}
}
