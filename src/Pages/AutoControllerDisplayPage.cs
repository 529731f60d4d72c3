/*
 * Shows one controller, chosen by the GUID in the route, to signed-in users. A cascading display
 * state loads the model by Id and hands a data source to the page content. The content shows a
 * spinner until the model is present, then the controller's fields plus its allocation history.
 * The page keeps a reference to the history list so that the header's action component can make it
 * reload through the OnRefresh callback.
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.CompilerServices;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Breezer.Web.UI.Services.DataSource;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;
using SyriTec.DataViewer.Web.UI.Providers.Controller;
using Microsoft.AspNetCore.Components;
using Breezer.Web.UI.Components;
using SyriTec.DataViewer.Web.Shared.Models.Users;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/Controller/display/{id:guid}")]
[Authorize]
public class AutoControllerDisplayPage : AutoEntityModelDisplayPage<ControllerModel> {
	/// <summary>
	/// Filled by the reference capture when the history list renders; it stays null while no
	/// history list has been rendered.
	/// </summary>
	private PracticeControllerAllocationList? _allocationList;

	/// <summary>
	/// Passed to the header actions as OnRefresh; it does nothing when there is no history list, so
	/// callers need not check for one.
	/// </summary>
	private async Task RefreshAllocationList() {
		if (_allocationList != null) {
			await _allocationList.RefreshList();
		}
	}

	protected override string AutoPageIdentifier => "Controller";

	protected override void BuildRenderTree(RenderTreeBuilder __builder) {
		__builder.OpenComponent<CascadingDisplayState<ControllerModel>>(0);
		__builder.AddAttribute(1, "ModelId", RuntimeHelpers.TypeCheck<Guid>(Id));
		// The display state rebuilds this child content from the data source each time it renders
		// it, so every branch below depends on the current ModelToDisplay.
		__builder.AddAttribute(2, "ChildContent", (RenderFragment<DisplayDataSource<ControllerModel>>)((DisplayDataSource<ControllerModel> dataSource) => (RenderFragment)delegate(RenderTreeBuilder __builder2) {
			__builder2.OpenElement(3, "breezer-page");
			__builder2.AddAttribute(4, "class", "br-display");
			__builder2.OpenComponent<BackLink<ControllerModel>>(5);
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(6, "\r\n\t\t");
			__builder2.OpenElement(7, "header");
			__builder2.OpenComponent<DisplayPageTitle<ControllerModel>>(8);
			__builder2.AddAttribute(9, "Model", RuntimeHelpers.TypeCheck<ControllerModel>(dataSource.ModelToDisplay));
			__builder2.CloseComponent();
			// The actions need a model instance, so while ModelToDisplay is null the header shows
			// only the title.
			if (dataSource.ModelToDisplay != null) {
				__builder2.OpenComponent<ControllerDisplayActions>(10);
				__builder2.AddAttribute(11, "Model", RuntimeHelpers.TypeCheck<ControllerModel>(dataSource.ModelToDisplay));
				__builder2.AddAttribute(12, "OnRefresh", new Func<Task>(RefreshAllocationList));
				__builder2.CloseComponent();
			}
			__builder2.CloseElement();
			__builder2.AddMarkupContent(13, "\r\n\t\t");
			__builder2.OpenElement(14, "content");
			if (dataSource.ModelToDisplay == null) {
				__builder2.OpenComponent<LoadingSpinner>(15);
				__builder2.CloseComponent();
			}
			else {
				__builder2.OpenComponent<DisplayFor<ControllerModel>>(16);
				__builder2.AddAttribute(17, "Value", RuntimeHelpers.TypeCheck<ControllerModel>(dataSource.ModelToDisplay));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(18, "\r\n\t\t\t\t");
				__builder2.AddMarkupContent(19, "<h3>Allocation History</h3>");
				// The list is created only when the controller has history; otherwise a plain
				// message appears and the refresh callback has nothing to reload.
				if (dataSource.ModelToDisplay.HasAssignedPracticeHistory) {
					__builder2.OpenComponent<PracticeControllerAllocationList>(20);
					__builder2.AddAttribute(21, "DefaultController", RuntimeHelpers.TypeCheck<ControllerModel>(dataSource.ModelToDisplay));
					// The embedded list is shown without its own actions; the header's
					// ControllerDisplayActions is the component given the refresh callback.
					__builder2.AddAttribute(22, "IncludeActions", RuntimeHelpers.TypeCheck<bool>(false));
					__builder2.AddComponentReferenceCapture(23, (Action<object>)delegate(object __value) {
						_allocationList = (PracticeControllerAllocationList)__value;
					});
					__builder2.CloseComponent();
				}
				else {
					__builder2.AddMarkupContent(24, "<no-history-message>No Allocation History</no-history-message>");
				}
			}
			__builder2.CloseElement();
			__builder2.CloseElement();
		}));
		__builder.CloseComponent();
	}
}
