/*
 * Gives ClinicalReportSettingListModel lists their default order, returning a new OrderInfoModel
 * on each call that sorts ascending by "DisplayOrder".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class ClinicalReportSettingDefaultListOrderProvider : ISyritecDefaultListOrderProvider<ClinicalReportSettingListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("DisplayOrder", ListSortDirection.Ascending);
    }
}
