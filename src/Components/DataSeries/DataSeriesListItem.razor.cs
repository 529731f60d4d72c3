using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.DataSeries;

[Authorize]
public partial class DataSeriesListItem : ListItem<DataSeriesListModel>
{
}
