/*
 * Composes a paged list of practice-controller allocations. A CascadingListState supplies one data
 * source to the filter, the optional actions, the item grid and the paginator nested inside it.
 * When DefaultController is given, the list is filtered to that controller, and the heading,
 * controller filter and controller column are hidden. A reference to the list state is captured
 * during rendering, so RefreshList can reload the data from outside.
 */
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.Shared.Models.Ordering;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Pages.Providers;

namespace SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;

[Authorize]
public class PracticeControllerAllocationList : ComponentBase
{
	[Parameter]
	public ControllerModel DefaultController { get; set; }

	[Parameter]
	public Func<Task> OnRefresh { get; set; }

	[Inject]
	private ISyritecDefaultListOrderProvider<PracticeControllerAllocationModel> _defaultOrderProvider { get; set; }

	[Parameter]
	public bool IncludeActions { get; set; } = true;
	
	private CascadingListState<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel> _listState;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<CascadingListState<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>>(0);
		// Sorting comes from the injected default-order provider, cast to OrderInfoModel, and
		// pages hold 20 rows.
		builder.AddAttribute(1, "Order", (OrderInfoModel)_defaultOrderProvider.GetDefaultOrder());
		builder.AddAttribute(2, "Filter", GetFilter());
		builder.AddAttribute(3, "PageSize", 20);
		builder.AddAttribute(4, "ChildContent", (RenderFragment<PageableListDataSource<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>>)(context => content =>
		{
			content.OpenElement(5, "practice-controller-allocation-list-component");

			content.OpenElement(6, "header");
			// The header element is still emitted when a controller is fixed; only its heading
			// text is left out.
			if (DefaultController == null)
			{
				content.AddMarkupContent(7, "<h3>Practice Controller Allocation History</h3>");
			}
			content.CloseElement();

			content.OpenElement(9, "content");
			content.OpenElement(10, "filter-order-wrapper");
			content.OpenComponent<PracticeControllerAllocationListFilter>(11);
			// Controller selection is offered only when no default controller pins the filter.
			content.AddAttribute(12, "AllowControllerSelect", DefaultController == null);
			content.CloseComponent();
			if (IncludeActions)
			{
				content.OpenComponent<PracticeControllerAllocationListActions>(13);
				content.AddAttribute(14, "DefaultController", DefaultController);
				content.AddAttribute(15, "OnRefresh", OnRefresh);
				content.CloseComponent();
			}
			content.CloseElement();

			content.OpenComponent<PracticeControllerAllocationListItems>(17);
			// The same condition drives the column in the grid, keeping the header and the rows
			// consistent with the filter.
			content.AddAttribute(18, "ShowController", DefaultController == null);
			content.CloseComponent();
			content.CloseElement();

			content.OpenElement(20, "footer");
			content.OpenComponent<ListPaginator>(21);
			content.CloseComponent();
			content.CloseElement();

			content.CloseElement();
		}));
		// The capture runs after rendering, so _listState is null until the first render
		// completes.
		builder.AddComponentReferenceCapture(22, component =>
			_listState = (CascadingListState<PracticeControllerAllocationModel, PracticeControllerAllocationFilterModel>)component);
		builder.CloseComponent();
	}

	/// <summary>
	/// A new filter is built on every render. A null DefaultController leaves the filter's
	/// Controller null.
	/// </summary>
	private PracticeControllerAllocationFilterModel GetFilter()
	{
		return new PracticeControllerAllocationFilterModel()
			{ Controller = DefaultController };
	}

	public async Task RefreshList()
	{
		// Returns without doing anything if called before the list state is captured or before it
		// has a data source.
		if (_listState?.DataSource == null) return;
		await _listState.DataSource.Refresh();
		// The data source refresh is awaited first, so the re-render shows the reloaded rows.
		StateHasChanged();
	}
}
