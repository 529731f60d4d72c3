using Breezer.Web.Shared.Models.Filtering;

namespace SyriTec.DataViewer.Web.Shared.Models;

public class ControllerFilterModel : KeywordsFilterModel
{
    /// <summary>Only the controllers currently allocated to this practice.</summary>
    public PracticeSummaryModel? Practice { get; set; }
}
