/*
 * Supplies staff page titles: a fixed heading when no record is given, else first and last name
 * joined by one space.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class InternalStaffModelTitleProvider : IModelPageTitleProvider<InternalStaffModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("SyriTec Users");
    }

    public Task<string> GetPageTitle(InternalStaffModel model)
    {
        return Task.FromResult($"{model.FirstName} {model.LastName}");
    }
}
