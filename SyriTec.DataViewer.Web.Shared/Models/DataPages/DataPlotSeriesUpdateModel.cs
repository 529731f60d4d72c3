/*
 * Carries a plot series' settings back to the server: its display fields, the chosen data series,
 * IsSelectedByDefault and the owning plot.
 */
using Breezer.Web.Shared.Models;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;

namespace SyriTec.DataViewer.Web.Shared.Models.DataPages;

/// <summary>Mirrors DataPlotSeriesModel (mapped by property name).</summary>
public class DataPlotSeriesUpdateModel : IEntityUpdateModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string ShortName { get; set; }

    public int Precision { get; set; }

    public DataSeriesColor Color { get; set; }

    public TrendDisplayType DisplayType { get; set; }

    public DataSeriesSummaryModel Series { get; set; }

    public bool IsSelectedByDefault { get; set; }

    /// <summary>
    /// The owning plot as a bare Guid, not a summary model.
    /// </summary>
    public Guid ParentPlot { get; set; }
}
