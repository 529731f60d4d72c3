/*
 * Plain holder for a vertical zoom's axis label and its minimum and maximum values.
 */
using System.ComponentModel.DataAnnotations;

namespace SyriTec.DataViewer.Web.UI.Pages.Report.Models;

public class ClinicalReportPlotVerticalZoomEditModel
{
	public string AxisLabel { get; set; } = default!;
	public double Min { get; set; }
	public double Max { get; set; }
}
