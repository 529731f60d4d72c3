/*
 * The concrete Pump navigator; it keeps every behavior of its base class.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class PumpPageNavigator : BasePumpPageNavigator {
}
