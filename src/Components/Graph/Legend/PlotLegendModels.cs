/*
 * Adapts a plot series or an alarm priority to IPlotLegendModel for PlotLegend. Name reads
 * Series.Name, so Series must be set before Name is read; the alarm model derives both its name
 * and its color from Priority.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;
using System.Drawing;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Legend
{
    public class SeriesPlotLegendModel : IPlotLegendModel
    {
        public string Name => Series.Name;

        public Color Color { get; set; }

        public bool Selected { get; set; }

        public DataPlotSeriesModel Series { get; set; }
    }

    public class AlarmPriorityLegendModel : IPlotLegendModel
    {
        public string Name => Priority.GetPriorityString();

        public Color Color => Priority.GetThemedColor();

        public bool Selected { get; set; }

        public AlarmPriority Priority { get; set; }
    }
}
