namespace SyriTec.DataViewer.Common.Enums;

/// <summary>
/// Four alarm levels plus Internal. Each level has a second, older name (VeryHigh, High, Medium,
/// Low) that is the same value, so code written against either naming agrees. ToString gives the
/// first name (Critical, Warning, Caution, OutOfRange). Enum.GetValues lists an aliased level
/// twice; callers that build one entry per level should take Distinct().
/// </summary>
public enum AlarmPriority
{
    Critical = 0,
    VeryHigh = Critical,
    Warning = 1,
    High = Warning,
    Caution = 2,
    Medium = Caution,
    OutOfRange = 3,
    Low = OutOfRange,
    Internal = 4,
}
