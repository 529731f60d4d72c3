// Stand-in for Breezer.Web.UI (not served here): page titles per model type, with a default from the type name.
using Breezer.Web.UI.Utilities;

namespace Breezer.Web.UI.AutoPages;

public interface IModelPageTitleProvider<TModel>
{
    /// <summary>The title of the model's pages, e.g. "Patients" for a list model.</summary>
    Task<string> GetPageTitle();

    /// <summary>The title of one model's page; by default the general title.</summary>
    Task<string> GetPageTitle(TModel model) => GetPageTitle();
}

/// <summary>Used for models without a provider of their own: "PumpListModel" → "Pumps", "DataPlotModel" → "Data Plot".</summary>
public class DefaultModelPageTitleProvider<TModel> : IModelPageTitleProvider<TModel>
{
    public Task<string> GetPageTitle() => Task.FromResult(ModelReflection.EntityTitle(typeof(TModel)));
}
