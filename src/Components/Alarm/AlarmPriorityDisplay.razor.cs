/*
 * Shows an AlarmPriority value as an AlarmGroupTitle and passes the optional Count straight
 * through.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class AlarmPriorityDisplay : DisplayFor<AlarmPriority>
{
	[Parameter] public int? Count { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlarmGroupTitle>(0);
        builder.AddAttribute(1, "Count", Count);
        builder.AddAttribute(2, "Text", AlarmExtensions.GetPriorityString(Value));
        // The icon class is the lowercased enum name, so Internal becomes "internal"; renaming an
        // enum member changes the class.
        builder.AddAttribute(3, "IconClass", Value.ToString().ToLower());
        builder.CloseComponent();
    }
}
