/*
 * Carries one series of a report plot through the admin edit form: the data series it draws, its
 * default selection, colour and order, optional vertical-axis limits, and the display overrides
 * from IDataSeriesDisplayOverridesModel.
 */
using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.Shared.Models.Admin;

/// <summary>A series of a clinical report plot, with its drawing overrides and axis limits (null = automatic).</summary>
public class DataPlotSeriesEditRetrieveModel : IEntityEditRetrieveModel, IDataSeriesDisplayOverridesModel
{
    public Guid Id { get; set; }

    [Required]
    public DataSeriesSummaryModel Series { get; set; }

    [Display(Name = "Selected By Default")]
    public bool IsSelectedByDefault { get; set; }

    public DataSeriesColor Color { get; set; }

    [Display(Name = "Order")]
    public int DisplayOrder { get; set; }

    /// <summary>
    /// Either limit can be set without the other.
    /// </summary>
    [Display(Name = "Min Plot Limit")]
    public decimal? MinPlotLimit { get; set; }

    [Display(Name = "Max Plot Limit")]
    public decimal? MaxPlotLimit { get; set; }

    public string? DisplayName { get; set; }

    public string? DisplayShortName { get; set; }

    public string? DisplayUnits { get; set; }

    public TrendDisplayType? DisplayType { get; set; }

    /// <summary>
    /// RangeAttribute lets null through, so only a given precision is checked against 0 to 10.
    /// </summary>
    [Range(0, 10), Display(Name = "Precision")]
    public int? DisplayPrecision { get; set; }
}
