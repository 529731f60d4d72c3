/*
 * Gives SettingMappingListModel lists their default order, returning a new OrderInfoModel on each
 * call that sorts ascending by "DisplayName".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class SettingMappingDefaultListOrderProvider : ISyritecDefaultListOrderProvider<SettingMappingListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("DisplayName", ListSortDirection.Ascending);
    }
}
