/*
 * Titles plot list pages "Plots" and titles a single plot's page with the plot's Name. Both are
 * returned as already completed tasks.
 */
using Breezer.Web.UI.AutoPages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Providers;

public class ClinicalReportPlotListModelTitleProvider : IModelPageTitleProvider<ClinicalReportPlotListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Plots");
    }

    public Task<string> GetPageTitle(ClinicalReportPlotListModel model)
    {
        return Task.FromResult(model.Name);
    }
}
