/*
 * Sets the patient navigator's list page link to the /Patient route.
 */
namespace SyriTec.DataViewer.Web.UI.Pages;
public class PatientPageNavigator : BasePatientPageNavigator {
	public override string GetListPageUrl() => "/Patient";
}
