/*
 * Gives ExceptionLogListModel lists their default order, a new OrderInfoModel sorting descending
 * by "Timestamp", so later timestamps come first.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class ExceptionLogDefaultListOrderProvider : ISyritecDefaultListOrderProvider<ExceptionLogListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("Timestamp", ListSortDirection.Descending);
    }
}
