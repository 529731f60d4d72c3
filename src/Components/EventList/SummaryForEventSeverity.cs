using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Canvas;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.EventList;

/// <summary>
/// An event's severity as a pill in its priority colour. Explicit only: the default summary for a
/// priority stays SummaryForAlarmPriority; this one is chosen for EventListModel.Severity.
/// </summary>
[Authorize]
[ExplicitOnly]
public class SummaryForEventSeverity : SummaryFor<AlarmPriority>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "syritec-pill");
        builder.AddAttribute(1, "class", "severity " + Value.ToString().ToLower());
        builder.AddAttribute(2, "style", $"background-color: {Value.GetThemedColor().ToHexString()}");
        builder.AddContent(3, Value.GetPriorityString());
        builder.CloseElement();
    }
}
