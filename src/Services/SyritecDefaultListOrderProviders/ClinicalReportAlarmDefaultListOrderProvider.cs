/*
 * Gives ClinicalReportAlarmListModel lists their default order, returning a new OrderInfoModel on
 * each call that sorts ascending by "AlarmName".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class ClinicalReportAlarmDefaultListOrderProvider : ISyritecDefaultListOrderProvider<ClinicalReportAlarmListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("AlarmName", ListSortDirection.Ascending);
    }
}
