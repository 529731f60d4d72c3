/*
 * Gives ControllerListModel lists their default order, returning a new OrderInfoModel on each call
 * that sorts ascending by "SerialNumber".
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class ControllerDefaultListOrderProvider : ISyritecDefaultListOrderProvider<ControllerListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("SerialNumber", ListSortDirection.Ascending);
    }
}
