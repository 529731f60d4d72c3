/*
 * Gives PracticeControllerAllocationModel lists their default order, a new OrderInfoModel sorting
 * descending by "DateAssigned", so later assignment dates come first.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders
{
    public class PracticeControllerAllocationDefaultListOrderProvider : ISyritecDefaultListOrderProvider<PracticeControllerAllocationModel>
    {
        public OrderInfoModel GetDefaultOrder()
        {
            return new OrderInfoModel("DateAssigned", ListSortDirection.Descending);
        }
    }
}
