/*
 * The concrete ClinicalReportAlarm navigator; it keeps every behavior of its base class.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class ClinicalReportAlarmPageNavigator : BaseClinicalReportAlarmPageNavigator {
}
