/*
 * Titles practice edit pages: a fixed word with no record, or the Name, with null turned into an
 * empty string.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeEditRetrieveTitleProvider : IModelPageTitleProvider<PracticeEditRetrieveModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Practice");
    }

    public Task<string> GetPageTitle(PracticeEditRetrieveModel model)
    {
        return Task.FromResult(model.Name ?? "");
    }
}
