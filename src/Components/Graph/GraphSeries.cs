/*
 * Carries one series' id, names, optional display colour and precision.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphSeries
{
    public Guid SeriesId { get; set; }
    public string Name { get; set; }
    public string ShortName { get; set; }
    public string? DisplayColour { get; set; }
    public int Precision { get; set; }
}
