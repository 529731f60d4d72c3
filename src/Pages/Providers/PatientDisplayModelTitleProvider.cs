/*
 * Supplies patient page titles: a fixed heading with no record, or that heading, a space and the
 * record's Identifier.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PatientDisplayModelTitleProvider : IModelPageTitleProvider<PatientDisplayModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Patient");
    }

    public Task<string> GetPageTitle(PatientDisplayModel model)
    {
        return Task.FromResult("Patient " + model.Identifier);
    }
}
