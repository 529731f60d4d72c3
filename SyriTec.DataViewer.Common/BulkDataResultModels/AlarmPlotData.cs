using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.BulkDataResultModels;

/// <summary>One device event (an alarm occurrence) at a time.</summary>
public class EventDataPoint
{
    public DateTime EventDate { get; set; }

    public AlarmModel Alarm { get; set; }
}

/// <summary>Alarm counts per alarm and time bucket, for the event graph.</summary>
public class AlarmPlotDataResult
{
    public List<AlarmPlotDataPoint> AlarmPlotDataPoints { get; set; } = new();

    /// <summary>
    /// Sums the counts of all alarms of one priority in one bucket, ordered by bucket start then
    /// priority.
    /// </summary>
    public AlarmPriorityPlotDataResult ToAlarmPriorityPlotDataResult() => new()
    {
        AlarmPriorityPlotDataPoints = (AlarmPlotDataPoints ?? new())
            .Where(p => p.AlarmModel != null)
            .GroupBy(p => (p.AlarmModel.Priority, p.StartDate, p.EndDate))
            .Select(g => new AlarmPriorityPlotDataPoint
            {
                AlarmPriority = g.Key.Priority,
                StartDate = g.Key.StartDate,
                EndDate = g.Key.EndDate,
                Count = g.Sum(p => p.Count),
            })
            .OrderBy(p => p.StartDate).ThenBy(p => p.AlarmPriority)
            .ToList(),
    };
}

/// <summary>How often one alarm occurred in the bucket [StartDate, EndDate) (UTC).</summary>
public class AlarmPlotDataPoint
{
    public AlarmModel AlarmModel { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    public int Count { get; set; }

    /// <summary>
    /// Whether the bucket meets the range [start, end]; a range of one instant (start == end)
    /// meets the bucket that contains it.
    /// </summary>
    public bool EventIsOverlappingWith(DateTime start, DateTime end) => StartDate <= end && start < EndDate;
}

public class AlarmPriorityPlotDataResult
{
    public List<AlarmPriorityPlotDataPoint> AlarmPriorityPlotDataPoints { get; set; } = new();
}

/// <summary>How many alarms of one priority occurred in the bucket [StartDate, EndDate) (UTC).</summary>
public class AlarmPriorityPlotDataPoint
{
    public AlarmPriority AlarmPriority { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    public int Count { get; set; }
}
