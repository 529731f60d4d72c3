/*
 * Titles practice user pages: a fixed heading with no record, else first and last name joined by a
 * space.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeUserModelTitleProvider : IModelPageTitleProvider<PracticeUserModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Practice Users");
    }

    public Task<string> GetPageTitle(PracticeUserModel model)
    {
        return Task.FromResult($"{model.FirstName} {model.LastName}");
    }
}
