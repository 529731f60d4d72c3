using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Web.Shared.Models;

/// <summary>A device event (alarm occurrence) read from an upload.</summary>
public class EventListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public DateTime Timestamp { get; set; }

    public string Name { get; set; }

    public AlarmPriority Severity { get; set; }
}

public class EventSummaryModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public override string ToString() => Name;
}

/// <summary>Events of one controller within a time window (both ends optional).</summary>
public class EventFilterModel : KeywordsFilterModel
{
    public ControllerModel? Controller { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }
}

/// <summary>A server-side failure, e.g. an uploaded file that could not be read.</summary>
public class ExceptionLogListModel : IEntityListModel
{
    public Guid Id { get; set; }

    public DateTime Timestamp { get; set; }

    public string Source { get; set; }

    public string Message { get; set; }
}

public class ExceptionLogDisplayModel : IEntityDisplayModel
{
    public Guid Id { get; set; }

    public DateTime Timestamp { get; set; }

    public string Source { get; set; }

    public string Message { get; set; }

    public string? Details { get; set; }
}

public class ExceptionLogSummaryModel
{
    public Guid Id { get; set; }

    public string Message { get; set; }

    public override string ToString() => Message;
}

public class ExceptionLogFilterModel : KeywordsFilterModel
{
}
