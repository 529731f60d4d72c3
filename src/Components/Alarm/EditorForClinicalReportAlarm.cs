/*
 * Renders the editor for a clinical report alarm as two labelled form fields that write their
 * changes straight into the bound model. The first field nests an editor for the alarm mapping and
 * a validation message, both pointed at Value.Alarm. The second is a two-state toggle for
 * Value.SyritecOnly. Both fields read and assign properties of Value, so Value must be non-null
 * before the first render.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

/// <summary>
/// Editor for a clinical report alarm: which alarm mapping it uses and whether only Syritec users
/// see it.
/// </summary>
[Authorize]
public class EditorForClinicalReportAlarm
	: EditorFor<ClinicalReportAlarmEditRetrieveModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The sequence numbers are fixed literals because Blazor's diffing matches frames by them;
		// a new frame needs its own unused number, not one computed at run time.
		builder.OpenComponent<FormField>(0);
		builder.AddAttribute(1, "Label", "Alarm");
		builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<EditorFor<AlarmMappingSummaryModel>>(3);
			content.AddAttribute(4, "Value", Value.Alarm);
			// Passing this as the receiver makes the callback re-render this component after
			// Value.Alarm is replaced.
			content.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<AlarmMappingSummaryModel>(this, value => Value.Alarm = value));
			content.AddAttribute(6, "ValueExpression", (Expression<Func<AlarmMappingSummaryModel>>)(() => Value.Alarm));
			content.CloseComponent();
			content.AddMarkupContent(7, "\r\n\t");
			content.OpenComponent<ValidationMessage<AlarmMappingSummaryModel>>(8);
			// This expression must name the same property as ValueExpression above, or messages
			// for the alarm field won't appear here.
			content.AddAttribute(9, "For", (Expression<Func<AlarmMappingSummaryModel>>)(() => Value.Alarm));
			content.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(10, "\r\n\r\n ");
		builder.OpenComponent<FormField>(11);
		builder.AddAttribute(12, "Label", "Syritec Only");
		builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenComponent<OptionToggle>(14);
			content.AddAttribute(15, "EnabledOption", "Syritec Only");
			content.AddAttribute(16, "DisabledOption", "All Users");
			// True means Syritec Only; false means All Users.
			content.AddAttribute(17, "Value", Value.SyritecOnly);
			content.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => Value.SyritecOnly = value));
			content.AddAttribute(19, "ValueExpression", (Expression<Func<bool>>)(() => Value.SyritecOnly));
			content.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
