/*
 * Gives AlarmMappingListModel lists their default order, returning a new OrderInfoModel on each
 * call that sorts ascending by the property named "Code".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class AlarmMappingDefaultListOrderProvider : ISyritecDefaultListOrderProvider<AlarmMappingListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("Code", ListSortDirection.Ascending);
    }
}
