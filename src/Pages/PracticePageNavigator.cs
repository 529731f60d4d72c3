/*
 * Sets the practice navigator's list page link to the /Practice route.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class PracticePageNavigator : BasePracticePageNavigator {
	public override string GetListPageUrl() => "/Practice";
}
