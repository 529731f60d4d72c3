using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using SyriTec.DataViewer.Common.Enums;

namespace SyriTec.DataViewer.Common.Models;

/// <summary>
/// One series drawn on a plot, with how it is drawn. Guid.Empty Id = not yet saved. A new one is
/// shown by default with two decimals: the trend series dialog sets neither.
/// </summary>
public class DataPlotSeriesModel : IEntityListModel, IEntityEditRetrieveModel
{
    public Guid Id { get; set; }

    [Required]
    public string Name { get; set; }

    [Display(Name = "Short Name")]
    public string ShortName { get; set; }

    public int Precision { get; set; } = 2;

    public DataSeriesColor Color { get; set; }

    [Display(Name = "Display Type")]
    public TrendDisplayType DisplayType { get; set; }

    [Required]
    public DataSeriesSummaryModel Series { get; set; }

    [Display(Name = "Selected By Default")]
    public bool IsSelectedByDefault { get; set; } = true;

    /// <summary>Id of the owning DataPlotModel.</summary>
    public Guid ParentPlot { get; set; }
}
