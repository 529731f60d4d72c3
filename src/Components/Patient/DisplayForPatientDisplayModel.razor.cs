/*
 * Renders a read-only view of a patient as three labelled form fields inside a "display-for"
 * element: practice name, controller serial number and implant date. Each field passes a string to
 * a nested DisplayFor<string>, and a missing value is shown as "Unassigned". The implant date is
 * formatted in the parent practice's time zone, so it is shown only when both the date and the
 * practice's TimeZoneId are set.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Common.Utilities;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using NodaTime;

namespace SyriTec.DataViewer.Web.UI.Components.Patient;

[Authorize]
public class DisplayForPatientDisplayModel : DisplayFor<PatientDisplayModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "display-for");
		builder.AddAttribute(1, "type", "patient-display-model");

		builder.OpenComponent<FormField>(2);
		builder.AddAttribute(3, "Label", "Practice");
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<DisplayFor<string>>(5);
			// The null-conditional covers a patient with no parent practice, but Value itself is
			// dereferenced directly and must be non-null.
			content.AddAttribute(6, "Value", Value.ParentPractice?.Name ?? "Unassigned");
			content.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<FormField>(8);
		builder.AddAttribute(9, "Label", "Controller");
		builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<DisplayFor<string>>(11);
			content.AddAttribute(12, "Value", Value.Controller?.SerialNumber ?? "Unassigned");
			content.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<FormField>(14);
		builder.AddAttribute(15, "Label", "Implant Date");
		builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<DisplayFor<string>>(17);
			content.AddAttribute(18, "Value", GetImplantDateString());
			content.CloseComponent();
		}));
		builder.CloseComponent();

		builder.CloseElement();
	}

	/// <summary>
	/// Returns "Unassigned" when there is no implant date. It also returns "Unassigned" when the
	/// practice or its TimeZoneId is missing, so a date is never formatted without a resolved zone.
	/// </summary>
	private string GetImplantDateString()
	{
		if (!Value.ImplantDate.HasValue) return "Unassigned";

		if (Value.ParentPractice?.TimeZoneId is not null)
		{
			// The zone is looked up by the practice's id on every render, before the stored date
			// is formatted in it.
			var timeZone = SyritecTimeZoneProvider.GetTimeZoneFor(Value.ParentPractice.TimeZoneId);
			var dateString = Value.ImplantDate.Value.ToSyritecStringFormat(timeZone, true, false);

			return dateString;
		}

		return "Unassigned";

	}
}
