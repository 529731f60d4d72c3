/*
 * Lists practice users through the base filtered list page, using the list page config injected
 * for this page type.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;
using Breezer.Web.UI.AutoPages.Config;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/PracticeUser/list")]
public class AutoPracticeUserListPage : AutoEntityModelListPage<PracticeUserModel, PracticeUserFilterModel> {
	protected override string AutoPageIdentifier => "PracticeUser";

	[Inject]
	public required ListPageConfig<AutoPracticeUserListPage> AutoPageConfig { get; set; }

	protected override void OnInitialized() {
		// A null injection is replaced by a default config, so _config ends up with a non-null
		// value.
		_config = AutoPageConfig ?? new();
	}
}
