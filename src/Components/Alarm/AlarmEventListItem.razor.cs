/*
 * Renders one alarm event as a row of timestamp, priority and alarm name. The timestamp is
 * converted into the time zone held by the cascading report time zone state before formatting, so
 * the row shows report-local time. An ancestor must supply that cascading value, because it is
 * dereferenced without a null check.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class AlarmEventListItem : ComponentBase
{
	[CascadingParameter] public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; } = null!;
    [Parameter] public ClinicalReportAlarmEventModel Event { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "alarm");
        builder.AddAttribute(1, "b-mnuqrf90o8");
        builder.OpenElement(2, "timestamp");
        builder.AddAttribute(3, "b-mnuqrf90o8");
        var localTime = TimeZoneExtensions.ToTimeZone(Event.TimeStamp, CascadingReportTimeZoneState.TimeZone, null);
        builder.AddContent(4, DateTimeExtensions.ToSyritecStringFormat(localTime, false, false));
        builder.CloseElement();
        builder.AddMarkupContent(5, "\r\n\t");
        builder.OpenComponent<AlarmPriorityDisplay>(6);
        // Priority is shown through AlarmPriorityDisplay without a Count, so no count is rendered
        // beside it.
        builder.AddAttribute(7, "Value", Event.Alarm.Priority);
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\r\n\t");
        builder.OpenElement(9, "description");
        builder.AddAttribute(10, "b-mnuqrf90o8");
        builder.AddContent(11, Event.Alarm.Name);
        builder.CloseElement();
        builder.CloseElement();
    }
}
