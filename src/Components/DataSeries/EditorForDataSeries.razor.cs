using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.DataSeries;

[Authorize]
public partial class EditorForDataSeries : EditorFor<DataSeriesEditRetrieveModel>
{

}
