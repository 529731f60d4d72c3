/*
 * Gives PatientListModel lists their default order, returning a new OrderInfoModel on each call
 * that sorts ascending by "Identifier".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Ordering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public class PatientDefaultListOrderProvider : ISyritecDefaultListOrderProvider<PatientListModel>
{
    public OrderInfoModel GetDefaultOrder()
    {
        return new OrderInfoModel("Identifier", ListSortDirection.Ascending);
    }
}
