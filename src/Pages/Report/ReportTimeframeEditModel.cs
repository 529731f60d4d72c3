using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

/// <summary>
/// One report window: the user edits either its start or its end, and the other end follows from
/// the duration. MinMaxDateRange is the controller's stored data range.
/// </summary>
public class ReportTimeframeEditModel
{
	public DateTime StartAt { get; set; }

	public DateTime EndAt { get; set; } = DateTime.UtcNow;

	public bool EditStartTime { get; set; }

	public ReportDuration ReportDuration { get; set; }

	public ReportDateRangeType ReportDateRangeType { get; set; }

	public DateRangeInfo? MinMaxDateRange { get; set; }
}
