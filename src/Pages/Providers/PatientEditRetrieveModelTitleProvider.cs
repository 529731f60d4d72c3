/*
 * Titles patient edit pages: a fixed word with no record, or that word, a space and the record's
 * Identifier.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PatientEditRetrieveModelTitleProvider : IModelPageTitleProvider<PatientEditRetrieveModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Patient");
    }

    public Task<string> GetPageTitle(PatientEditRetrieveModel model)
    {
        return Task.FromResult("Patient " + model.Identifier);
    }
}
