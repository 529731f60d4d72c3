/*
 * Gives DataSeriesListModel lists their default order, returning a new OrderInfoModel on each call
 * that sorts ascending by "Name".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class DataSeriesDefaultListOrderProvider : ISyritecDefaultListOrderProvider<DataSeriesListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("Name", ListSortDirection.Ascending);
    }
}
