/*
 * Lists the sides on which a hover element can be drawn.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Graph.Hover;

public enum HoverDrawSide
{
    Left,
    Right,
    Center
}
