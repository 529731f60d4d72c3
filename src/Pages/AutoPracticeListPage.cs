/*
 * Lists practices at /Practice and /Practice/list through the base filtered list page, configured
 * by the injected list page config.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;
using Breezer.Web.UI.AutoPages.Config;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/Practice")]
[Route("/Practice/list")]
public class AutoPracticeListPage : AutoEntityModelListPage<PracticeListModel, PracticeFilterModel> {
	protected override string AutoPageIdentifier => "Practice";

	[Inject]
	public required ListPageConfig<AutoPracticeListPage> AutoPageConfig { get; set; }

	protected override void OnInitialized() {
		// A null injection is replaced by a default config, so _config ends up with a non-null
		// value.
		_config = AutoPageConfig ?? new();
	}
}
