/*
 * Gives PracticeUserModel lists their default order, returning a new OrderInfoModel on each call
 * that sorts ascending by "LastName".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class PracticeUserDefaultListOrderProvider : ISyritecDefaultListOrderProvider<PracticeUserModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("LastName", ListSortDirection.Ascending);
    }
}
