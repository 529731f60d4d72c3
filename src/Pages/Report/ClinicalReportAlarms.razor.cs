/*
 * Code-behind for an authorized report view that takes cascaded report data and turns alarm
 * occurrences into individual events.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public partial class ClinicalReportAlarms
{
	[CascadingParameter]
	public ClinicalReportDataResult Data { get; set; }
	[CascadingParameter]
	public bool ListView { get; set; }

	/// <summary>
	/// Yields one event per occurrence, so an alarm with three timestamps gives three events; the
	/// query is rebuilt on every read.
	/// </summary>
	private IEnumerable<ClinicalReportAlarmEventModel> Events => Data.Alarms.SelectMany(a => a.Occurances.Select(o => new ClinicalReportAlarmEventModel { Alarm = a.Alarm, TimeStamp = o }));
}
