/*
 * Lists patients at /Patient and /Patient/list through the base filtered list page, configured by
 * the injected list page config.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;
using Breezer.Web.UI.AutoPages.Config;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/Patient")]
[Route("/Patient/list")]
public class AutoPatientListPage : AutoEntityModelListPage<PatientListModel, PatientFilterModel> {
	protected override string AutoPageIdentifier => "Patient";

	[Inject]
	public required ListPageConfig<AutoPatientListPage> AutoPageConfig { get; set; }

	protected override void OnInitialized() {
		// A null injection is replaced by a default config, so _config ends up with a non-null
		// value.
		_config = AutoPageConfig ?? new();
	}
}
