/*
 * Lists internal staff through the base filtered list page, using the list page config injected
 * for this page type.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;
using Breezer.Web.UI.AutoPages.Config;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/InternalStaff/list")]
public class AutoInternalStaffListPage : AutoEntityModelListPage<InternalStaffModel, InternalStaffFilterModel> {
	protected override string AutoPageIdentifier => "InternalStaff";

	[Inject]
	public required ListPageConfig<AutoInternalStaffListPage> AutoPageConfig { get; set; }

	protected override void OnInitialized() {
		// A null injection is replaced by a default config, so _config ends up with a non-null
		// value.
		_config = AutoPageConfig ?? new();
	}
}
