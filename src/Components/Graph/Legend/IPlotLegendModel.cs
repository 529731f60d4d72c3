/*
 * Describes a legend entry: its display name, its colour and a settable selection flag.
 */
using System.Drawing;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Legend;

public interface IPlotLegendModel
{
    public string Name { get; }

    public Color Color { get; }

    public bool Selected { get; set; }
}
