/*
 * Contract for supplying the default ordering of an entity list model type as an OrderInfoModel.
 */
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;

public interface ISyritecDefaultListOrderProvider<TModel> where TModel : IEntityListModel
{
    OrderInfoModel GetDefaultOrder();
}
