/*
 * Titles unit pages "Units" in general and uses the unit's Name for a single unit; both results
 * are already completed tasks.
 */
using SyriTec.DataViewer.Common.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.StandardUnit;

public class StandardUnitModelTitleProvider : IModelPageTitleProvider<StandardUnitModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Units");
    }

    public Task<string> GetPageTitle(StandardUnitModel model)
    {
        return Task.FromResult(model.Name);
    }
}
