/*
 * The concrete Controller navigator, inheriting every URL and modal behavior unchanged.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class ControllerPageNavigator : BaseControllerPageNavigator {
}
