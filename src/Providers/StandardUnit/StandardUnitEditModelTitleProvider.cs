/*
 * Titles unit edit pages "Units" in general and uses the unit's Name for a specific unit, giving
 * the same titles as the unit model provider.
 */
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.StandardUnit;

public class StandardUnitEditModelTitleProvider : IModelPageTitleProvider<StandardUnitEditModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Units");
    }

    public Task<string> GetPageTitle(StandardUnitEditModel model)
    {
        return Task.FromResult(model.Name);
    }
}
