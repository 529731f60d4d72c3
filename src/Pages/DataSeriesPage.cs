/*
 * Maps every DataSeries page action to a URL, a navigation or a modal, and renders the generic
 * display and list pages used by this app. On the navigator only listing and updating by id work;
 * every display and insert action throws, and so do the parameterless update variants, because
 * DataSeries is not single-instance. Each Navigate* method forwards to the matching Get*Url, so it
 * fails the same way before the NavigationManager is reached. The display and list pages each wrap
 * their layout in a cascading state component. That component hands a data source or list context
 * to a child fragment, and PageConfig flags decide which list controls appear.
 */
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages;
using SyriTec.DataViewer.Web.UI.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.Shared.Models.Ordering;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using Breezer.Web.UI.AutoPages.ListPage;
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using Microsoft.AspNetCore.Authorization;
using Breezer.Web.UI;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Breezer.Web.UI.Components;
using Breezer.Utilities;

namespace SyriTec.DataViewer.Web.UI.Pages;

/// <summary>
/// Every member is virtual, so a subclass can turn on a blocked action by overriding just that URL
/// or modal method.
/// </summary>
public abstract class BaseDataSeriesPageNavigator :IAutoPageNavigator<DataSeriesWebEntityConfig>
{
	/// <summary>
	/// Injected by the Breezer attribute and init-only, so it is set once; the null! default means
	/// any Show* call made before injection would dereference null.
	/// </summary>
	[Breezer.DependencyInjection.Inject] public AutoPageModalService _autoPageModalService { protected get; init; } = null!;
	/// <summary>
	/// Used by each Navigate* method.
	/// </summary>
	[Breezer.DependencyInjection.Inject] public NavigationManager _navigationManager { protected get; init; } = null!;

	/// <summary>
	/// Throws because DataSeries has no single instance; NavigateToDisplayPage() calls this and
	/// fails with the same exception.
	/// </summary>
	public virtual string GetDisplayPageUrl()
	{
		throw new Exception("DataSeries is not configured as single instance. Use 'GetDisplayPageUrl' method with id parameter");
	}

	/// <summary>
	/// Display is disabled even with an id, so NavigateToDisplayPage(id) also throws.
	/// </summary>
	public virtual string GetDisplayPageUrl(Guid id)
	{
		throw new Exception("DataSeries does not allow displaying.");
	}

	public virtual string GetListPageUrl()
	{
		// Fixed route; NavigateToListPage and the list modal both depend on the list page being
		// reachable here.
		return "/DataSeries/list";
	}

	public virtual string GetInsertPageUrl()
	{
		throw new Exception("DataSeries does not allow inserting.");
	}

	public virtual string GetUpdatePageUrl()
	{
		throw new Exception("DataSeries is not configured as single instance. Use 'GetUpdatePageUrl' method with id parameter");
	}

	/// <summary>
	/// A Guid interpolates in its default hyphenated form, e.g. "/DataSeries/update/" followed by
	/// the 36-character id.
	/// </summary>
	public virtual string GetUpdatePageUrl(Guid id)
	{
		return $"/DataSeries/update/{id}";
	}

	/// <summary>
	/// The URL is computed first, so an exception from GetDisplayPageUrl stops navigation before
	/// the address changes.
	/// </summary>
	public virtual void NavigateToDisplayPage()
	{
		_navigationManager.NavigateTo(GetDisplayPageUrl());
	}

	public virtual void NavigateToDisplayPage(Guid id)
	{
		_navigationManager.NavigateTo(GetDisplayPageUrl(id));
	}

	public virtual void NavigateToListPage()
	{
		_navigationManager.NavigateTo(GetListPageUrl());
	}

	public virtual void NavigateToInsertPage()
	{
		_navigationManager.NavigateTo(GetInsertPageUrl());
	}

	public virtual void NavigateToUpdatePage()
	{
		_navigationManager.NavigateTo(GetUpdatePageUrl());
	}

	public virtual void NavigateToUpdatePage(Guid id)
	{
		_navigationManager.NavigateTo(GetUpdatePageUrl(id));
	}

	/// <summary>
	/// These async methods throw without awaiting, so the exception is stored in the returned Task
	/// and only surfaces when the caller awaits it, not at the call itself.
	/// </summary>
	public virtual async Task ShowDisplayPageModal()
	{
		throw new Exception("DataSeries is not configured as a single instance. Use method ShowDisplayPageModal(Guid id).");
	}

	public virtual async Task ShowDisplayPageModal(Guid id)
	{
		throw new Exception("DataSeries does not allow displaying.");
	}

	public virtual async Task ShowListPageModal()
	{
		// The list page component type is given as the generic argument, and the modal service
		// opens that component.
		await _autoPageModalService.ShowListPageModal<AutoDataSeriesListPage>("");
	}

	public virtual async Task ShowInsertPageModal()
	{
		throw new Exception("DataSeries does not allow inserting.");
	}

	public virtual async Task ShowUpdatePageModal()
	{
		throw new Exception("DataSeries is not configured as a single instance. Use method ShowInsertPageModal(Guid id).");
	}

	public virtual async Task ShowUpdatePageModal(Guid id)
	{
		// Opens the update page component for the given id in a modal; this is the only modal
		// besides the list that works.
		await _autoPageModalService.ShowUpdatePageModal<AutoDataSeriesUpdatePage>(id, "");
	}
}

/// <summary>
/// Concrete navigator with no overrides; all behaviour, including the throwing actions, comes from
/// the base class.
/// </summary>
public class DataSeriesPageNavigator : BaseDataSeriesPageNavigator
{
}

#pragma warning disable CS0618
[Authorize]
public class SyritecDisplayPage<TDisplayModel> : DisplayPage<TDisplayModel> where TDisplayModel : IEntityDisplayModel
{
	[Microsoft.AspNetCore.Components.Inject]
	private IModelPageTitleProvider<TDisplayModel> titleProvider { get; set; } = null!;

	/// <summary>
	/// Renders CascadingDisplayState for this page's Id. That component passes its
	/// DisplayDataSource to the child fragment, which lays out a back link, a header and a content
	/// area. Fixed sequence numbers let the renderer match frames between renders, and each branch
	/// of the conditionals has its own numbers.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<CascadingDisplayState<TDisplayModel>>(0);
		__builder.AddAttribute(1, "ModelId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.Id));
		__builder.AddAttribute(2, "ChildContent", (RenderFragment<Breezer.Web.UI.Services.DataSource.DisplayDataSource<TDisplayModel>>)((dataSource) => (__builder2) => {
			__builder2.OpenElement(3, "breezer-page");
			__builder2.AddAttribute(4, "class", "br-display");
			// The page Identifier is run through cssformat so it can be used as a selector-style
			// identifier attribute.
			__builder2.AddAttribute(5, "identifier", Breezer.Utilities.StringConventionExtensions.cssformat(this.Identifier));
			__builder2.OpenComponent<BackLink<TDisplayModel>>(6);
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(7, "\r\n\t\t");
			__builder2.OpenElement(8, "header");
			__builder2.OpenComponent<DisplayPageTitle<TDisplayModel>>(9);
			// The title is given ModelToDisplay even while it is still null, so the header appears
			// before loading finishes.
			__builder2.AddAttribute(10, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TDisplayModel>(dataSource.ModelToDisplay));
			__builder2.CloseComponent();
			// Actions need a loaded model, so they are left out until ModelToDisplay is set.
			if (dataSource.ModelToDisplay != null)
			{
				__builder2.OpenComponent<DisplayActions<TDisplayModel>>(11);
				__builder2.AddAttribute(12, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TDisplayModel>(dataSource.ModelToDisplay));
				__builder2.CloseComponent();
			}
			__builder2.CloseElement();
			__builder2.AddMarkupContent(13, "\r\n\t\t");
			__builder2.OpenElement(14, "content");
			// A spinner stands in for the body while the model is null; once the data source fills
			// it, DisplayFor renders the value.
			if (dataSource.ModelToDisplay == null)
			{
				__builder2.OpenComponent<LoadingSpinner>(15);
				__builder2.CloseComponent();
			}
			else
			{
				__builder2.OpenComponent<DisplayFor<TDisplayModel>>(16);
				__builder2.AddAttribute(17, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TDisplayModel>(dataSource.ModelToDisplay));
				__builder2.CloseComponent();
			}
			__builder2.CloseElement();
			__builder2.CloseElement();
		}));
		__builder.CloseComponent();
	}
}
#pragma warning restore CS0618

#pragma warning disable CS0618
[Authorize]
public class SyritecListPage<TListModel, TFilterModel> : ListPage<TListModel, TFilterModel> where TListModel : IEntityListModel where TFilterModel : new()
{
	[Microsoft.AspNetCore.Components.Inject]
	private ISyritecDefaultListOrderProvider<TListModel> _defaultOrderProvider { get; set; } = null!;

	/// <summary>
	/// Defaults to true and is passed straight to the list title.
	/// </summary>
	[Parameter] public bool LargeTitle { get; set; } = true;

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenComponent<CascadingListState<TListModel, TFilterModel>>(0);
		// GetDefaultOrder is called on every render and passed with PageConfig.PageSize to
		// CascadingListState. That component then supplies the pageable data source as the
		// fragment context.
		__builder.AddAttribute(1, "Order", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this._defaultOrderProvider.GetDefaultOrder()));
		__builder.AddAttribute(2, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.PageConfig.PageSize));
		__builder.AddAttribute(3, "ChildContent", (RenderFragment<Breezer.Web.UI.Services.DataSource.PageableListDataSource<TListModel, TFilterModel>>)((context) => (__builder2) => {
			__builder2.OpenElement(4, "breezer-page");
			__builder2.AddAttribute(5, "class", "br-list");
            // Identifier may be null, so cssformat is only applied to a non-null value.
            string? identifier = Identifier;
			__builder2.AddAttribute(6, "identifier", (identifier == null ? null : Breezer.Utilities.StringConventionExtensions.cssformat(identifier)));
			__builder2.OpenElement(7, "header");
			__builder2.OpenComponent<SyritecListPageTitle<TListModel>>(8);
			__builder2.AddAttribute(9, "LargeTitle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(LargeTitle));
			__builder2.CloseComponent();
			__builder2.CloseElement();
			__builder2.AddMarkupContent(10, "\r\n\t\t");
			__builder2.OpenElement(11, "content");
			// Groups the optional filter and order select with ListActions, which always renders.
			__builder2.OpenElement(12, "filter-order-wrapper");
			if (PageConfig.ShowFilter)
			{
				__builder2.OpenComponent<ListFilter<TFilterModel>>(13);
				__builder2.AddAttribute(14, "ShowAllFilterProperties", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.PageConfig.ShowAllFilterProperties));
				// PageConfig.HideStringFilters feeds the filter's HideIndividualStringFilters
				// parameter.
				__builder2.AddAttribute(15, "HideIndividualStringFilters", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.PageConfig.HideStringFilters));
				__builder2.CloseComponent();
			}
			if (PageConfig.ShowOrderSelect)
			{
				__builder2.OpenComponent<ListOrderSelect<TListModel>>(16);
				__builder2.CloseComponent();
			}
			__builder2.OpenComponent<ListActions<TListModel>>(17);
			__builder2.CloseComponent();
			__builder2.CloseElement();
			if (PageConfig.ShowCardViewToggle)
			{
				__builder2.OpenComponent<ListPageCardViewToggle>(18);
				__builder2.AddAttribute(19, "UseCardView", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(this.PageConfig.UseCardView));
				// Two-way binding: the toggle's callback writes its new value back to
				// PageConfig.UseCardView, and the next render reads it below. For example,
				// toggling on sets true, and ListItems then receives ListItemMode.Card.
				__builder2.AddAttribute(20, "UseCardViewChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => this.PageConfig.UseCardView = __value, this.PageConfig.UseCardView))));
				__builder2.CloseComponent();
			}
			__builder2.OpenComponent<ListItems<TListModel>>(21);
			__builder2.AddAttribute(22, "ViewType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(PageConfig.UseCardView ? ListItemMode.Card : ListItemMode.List));
			__builder2.CloseComponent();
			__builder2.CloseElement();
			__builder2.AddMarkupContent(23, "\r\n\t\t");
			__builder2.OpenElement(24, "footer");
			// The paginator sits in the footer with no parameters, so it works from the cascaded
			// list state.
			__builder2.OpenComponent<ListPaginator>(25);
			__builder2.CloseComponent();
			__builder2.CloseElement();
			__builder2.CloseElement();
		}));
		__builder.CloseComponent();
	}
}
#pragma warning restore CS0618
