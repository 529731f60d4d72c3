/*
 * The concrete ExceptionLog navigator, adding nothing to its read-only base.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class ExceptionLogPageNavigator : BaseExceptionLogPageNavigator {
}
