/*
 * Supplies the fixed title "Data Series" for data series edit pages; this provider defines no
 * per-model title.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.DataSeries;

public class DataSeriesEditRetrieveModelTitleProvider : IModelPageTitleProvider<DataSeriesEditRetrieveModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Data Series");
    }
}
