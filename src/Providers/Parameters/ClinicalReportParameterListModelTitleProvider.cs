/*
 * Titles the parameter list "Report Parameters" and titles each parameter by its DisplayName. When
 * DisplayName is null, the title uses the series name instead, for example "Parameter for series
 * Flow".
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.Parameters;

public class ClinicalReportParameterListModelTitleProvider : IModelPageTitleProvider<ClinicalReportParameterListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Report Parameters");
    }

    public Task<string> GetPageTitle(ClinicalReportParameterListModel model)
    {
        return Task.FromResult(model.DisplayName ?? $"Parameter for series {model.Series.Name}");
    }
}
