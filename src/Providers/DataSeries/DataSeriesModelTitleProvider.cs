/*
 * Titles the data series page "Data Series" and titles a single series by its Name. When Name is
 * null, the title falls back to an empty string.
 */
using SyriTec.DataViewer.Common.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.DataSeries;

public class DataSeriesModelTitleProvider : IModelPageTitleProvider<DataSeriesModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Data Series");
    }

    public Task<string> GetPageTitle(DataSeriesModel model)
    {
        return Task.FromResult(model.Name ?? "");
    }
}
