/*
 * Maps each alarm priority to its display label and colour. The older names VeryHigh, High, Medium
 * and Low are the same values, so they get the same label and colour as Critical, Warning, Caution
 * and OutOfRange. Internal gets the fallback colour, and a value outside the named levels gets its
 * number as label.
 */
using System.Drawing;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.Utilities;

public static class AlarmExtensions
{
    /// <summary>The label shown for a priority, e.g. "Out of Range".</summary>
    public static string GetPriorityString(this AlarmPriority priority) => priority switch
    {
        AlarmPriority.Critical => "Critical",
        AlarmPriority.Warning => "Warning",
        AlarmPriority.Caution => "Caution",
        AlarmPriority.OutOfRange => "Out of Range",
        AlarmPriority.Internal => "Internal",
        _ => priority.ToString(),
    };

    /// <summary>The priority's colour, the same in both themes.</summary>
    public static Color GetThemedColor(this AlarmPriority priority) => priority switch
    {
        AlarmPriority.Critical => Color.FromArgb(0xD3, 0x2F, 0x2F),
        AlarmPriority.Warning => Color.FromArgb(0xF5, 0x7C, 0x00),
        AlarmPriority.Caution => Color.FromArgb(0xF9, 0xA8, 0x25),
        AlarmPriority.OutOfRange => Color.FromArgb(0x7B, 0x1F, 0xA2),
        _ => Color.FromArgb(0x75, 0x75, 0x75),
    };
}
