/*
 * Renders alarms as a two-level collapsible dropdown: one toggle per priority that has alarms, and
 * inside it one toggle per alarm that expands to that alarm's occurrence times. OnParametersSet
 * groups the Alarms parameter by priority into AlarmsByPriority. BuildRenderTree then walks the
 * priority enum in declaration order and skips priorities with no group. The counts in the titles
 * are occurrence totals computed from Alarms at render time, not the number of alarm entries.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class AlarmDropdown : ComponentBase
{
    [Parameter, EditorRequired] public List<ClinicalReportAlarmModel> Alarms { get; set; }
    /// <summary>
    /// Rebuilt from Alarms on every parameter set; a priority has a key only if at least one alarm
    /// carries it, which is what lets the render loop skip empty priorities.
    /// </summary>
    private Dictionary<AlarmPriority, List<ClinicalReportAlarmModel>> AlarmsByPriority { get; set; }

    /// <summary>
    /// Totals occurrences, not entries: two alarms of one priority with 3 and 2 occurrences give 5.
    /// </summary>
    int GetPriorityCount(AlarmPriority priority) => Alarms.Where(o => o.Alarm.Priority == priority).Sum(a => a.Occurances.Count);
    /// <summary>
    /// Sums the occurrences of every entry whose Alarm compares equal to the given one with ==, so
    /// repeated entries for one alarm add up into one count.
    /// </summary>
    int GetAlarmCount(AlarmModel alarm) => Alarms.Where(o => o.Alarm == alarm).Sum(a => a.Occurances.Count);

    protected override void OnParametersSet()
    {
        AlarmsByPriority = Alarms.GroupBy(a => a.Alarm.Priority).ToDictionary(g => g.Key, g => g.ToList());

        InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "alarm-dropdown");
        builder.AddAttribute(1, "b-xssdckxjmc");

        // Distinct drops repeated values when two enum names share an underlying value, so no
        // priority gets two groups.
        foreach (var priority in Enum.GetValues<AlarmPriority>().Distinct())
        {
            if (!AlarmsByPriority.ContainsKey(priority))
                continue;

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "priority");
            builder.AddAttribute(4, "b-xssdckxjmc");
            builder.OpenComponent<VisibilityToggle>(5);
            // The fragment runs later, when VisibilityToggle renders, and uses the priority
            // variable captured in this iteration.
            builder.AddAttribute(6, "Title", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenComponent<AlarmPriorityDisplay>(7);
                titleBuilder.AddAttribute(8, "Value", priority);
                titleBuilder.AddAttribute(9, "Count", (int?)GetPriorityCount(priority));
                titleBuilder.CloseComponent();
            }));
            builder.AddAttribute(10, "Content", (RenderFragment)(contentBuilder =>
            {
                foreach (var alarm in AlarmsByPriority[priority])
                {
                    contentBuilder.OpenElement(11, "div");
                    contentBuilder.AddAttribute(12, "class", "alarm");
                    contentBuilder.AddAttribute(13, "b-xssdckxjmc");
                    contentBuilder.OpenComponent<VisibilityToggle>(14);
                    contentBuilder.AddAttribute(15, "ContentClickable", true);
                    contentBuilder.AddAttribute(16, "Title", (RenderFragment)(alarmTitleBuilder =>
                    {
                        alarmTitleBuilder.OpenComponent<AlarmGroupTitle>(17);
                        alarmTitleBuilder.AddAttribute(18, "Text", alarm.Alarm.Name);
                        alarmTitleBuilder.AddAttribute(19, "Count", (int?)GetAlarmCount(alarm.Alarm));
                        alarmTitleBuilder.CloseComponent();
                    }));
                    contentBuilder.AddAttribute(20, "Content", (RenderFragment)(timesBuilder =>
                    {
                        timesBuilder.OpenComponent<TimeList>(21);
                        timesBuilder.AddAttribute(22, "DateTimes", alarm.Occurances);
                        timesBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
