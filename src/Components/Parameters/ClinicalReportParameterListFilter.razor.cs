using SyriTec.DataViewer.Common.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Interop;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Components.Parameters;

[Authorize]
public partial class ClinicalReportParameterListFilter : ListFilter<ClinicalReportParameterFilterModel>
{
	[Parameter]
	public bool AllowPracticeSelect { get; set; }

	/// <summary>
	/// The series filter is bound one way, so this handler must store the new series on the filter
	/// itself before searching, or the search would use the old value.
	/// </summary>
	private async Task OnPracticeChanged(DataSeriesSummaryModel seriesSummary)
    {
		// need to update the filter values here and perform a search
		DataSource.Filter.Series = seriesSummary;

		// do a search 
		await OnClick_Search();
    }
}
