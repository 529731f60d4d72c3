/*
 * Displays one practice user chosen by the GUID in the route, relying on the base display page's
 * rendering under the PracticeUser identifier.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/PracticeUser/display/{id:guid}")]
public class AutoPracticeUserDisplayPage : AutoEntityModelDisplayPage<PracticeUserModel> {
	protected override string AutoPageIdentifier => "PracticeUser";
}
