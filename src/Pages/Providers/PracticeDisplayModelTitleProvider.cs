/*
 * Titles practice pages: a fixed word with no record, or the practice's Name as it stands.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeDisplayModelTitleProvider : IModelPageTitleProvider<PracticeDisplayModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Practice");
    }

    public Task<string> GetPageTitle(PracticeDisplayModel model)
    {
        return Task.FromResult(model.Name);
    }
}
