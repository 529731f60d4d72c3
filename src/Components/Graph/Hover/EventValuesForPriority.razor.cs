/*
 * Renders one alarm priority's summary followed by up to MaxAlarmTypes count-and-name pairs from
 * EventValues, taken in list order. Any entries beyond that limit are collapsed into a single "+ N
 * more..." line.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Components.Alarm;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

[Authorize]
public class EventValuesForPriority : ComponentBase {
	
	[Parameter, EditorRequired]
	public AlarmPriority Priority { get; set; }
	
	[Parameter, EditorRequired]
	public List<EventDisplayValue> EventValues { get; set; } = null!;
	
	/// <summary>
	/// Cap on listed alarm names; defaults to 3.
	/// </summary>
	[Parameter]
	public int MaxAlarmTypes { get; set; } = 3;

	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		builder.OpenElement(0, "event-value-for-priority");
		builder.OpenComponent<SummaryForAlarmPriority>(1);
		builder.AddAttribute(2, "Value", Priority);
		builder.CloseComponent();
		builder.AddMarkupContent(3, "\r\n\t");
		builder.OpenElement(4, "priority-values");
		// Example: with 5 entries and the default of 3, only entries 0 to 2 are drawn, which for
		// lists built by EventValues are the three highest counts.
		for (var i = 0; i < Math.Min(EventValues.Count, MaxAlarmTypes); i++) {
			builder.OpenComponent<DisplayForCount>(5);
			builder.AddAttribute(6, "Value", EventValues[i].Count);
			builder.CloseComponent();
			builder.AddMarkupContent(7, "\r\n\t\t\t");
			builder.OpenElement(8, "name");
			builder.AddContent(9, EventValues[i].AlarmName);
			builder.CloseElement();
		}
		// Continuing the example, 5 - 3 gives the text "+ 2 more...".
		if (EventValues.Count > MaxAlarmTypes) {
			builder.AddMarkupContent(10, "<div></div>\r\n\t\t\t");
			builder.OpenElement(11, "additional-alarm-display");
			builder.AddContent(12, $"+ {EventValues.Count - MaxAlarmTypes} more...");
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
	}
}
