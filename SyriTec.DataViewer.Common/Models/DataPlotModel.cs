using System.ComponentModel.DataAnnotations;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Common.Models;

/// <summary>One plot of a data page, with the series it draws.</summary>
public class DataPlotModel : IEntityListModel, IEntityDisplayModel
{
    public Guid Id { get; set; }

    [Required]
    public string Name { get; set; }

    public List<DataPlotSeriesModel> PlotSeries { get; set; } = new();
}
