/*
 * Holds an optional value with its optional min, mean and max.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphSeriesDisplayValue
{
    public decimal? Value { get; set; }
    public decimal? Min { get; set; }
    public decimal? Mean { get; set; }
    public decimal? Max { get; set; }
}
