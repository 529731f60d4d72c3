/*
 * Concrete InternalStaff navigator that keeps every base route and modal unchanged.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;

public class InternalStaffPageNavigator : BaseInternalStaffPageNavigator
{
}
