/*
 * Supplies one fixed plural heading as the title of the practice list page.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeListModelTitleProvider : IModelPageTitleProvider<PracticeListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Practices");
    }
}
