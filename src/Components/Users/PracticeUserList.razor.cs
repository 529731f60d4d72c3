/*
 * Code-behind for an authorized practice user list, with an injected default order provider and an
 * optional practice id that seeds the filter.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public partial class PracticeUserList : ComponentBase
{
	[Inject]
    private ISyritecDefaultListOrderProvider<PracticeUserModel> _defaultOrderProvider { get; set; }

	[Parameter] 
    public Guid? DefaultPracticeId { get; set; }

	/// <summary>
	/// Builds a new filter on each call; without a practice id, Practice stays null rather than
	/// holding an empty id.
	/// </summary>
	private PracticeUserFilterModel GetFilter()
	{
		return new PracticeUserFilterModel()
		{
			Practice = DefaultPracticeId.HasValue ? new PracticeSummaryModel() { Id = DefaultPracticeId.Value } : null
		};
	}
}
