/*
 * Supplies one fixed plural heading as the title of the patient list page.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PatientListModelTitleProvider : IModelPageTitleProvider<PatientListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Patients");
    }
}
