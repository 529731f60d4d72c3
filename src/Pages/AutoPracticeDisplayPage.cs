/*
 * Shows one practice, chosen by the GUID in the route, to signed-in users. A cascading display
 * state loads the model by Id and passes a data source into the content. The content renders the
 * practice name and display actions in the header. Once the model has loaded, it shows that
 * practice's user list in place of a loading spinner.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.ApiClient.ControllerCalls;
using Breezer.Web.ApiClient;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.Users;
using Blazored.Modal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Breezer.Web.UI;
using Breezer.Web.UI.AutoPages;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Utilities;
using Breezer.Web.UI.Services.Config;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Route("/Practice/display/{id:guid}")]
[Authorize]
public class AutoPracticeDisplayPage : AutoEntityModelDisplayPage<PracticeDisplayModel> {
	protected override string AutoPageIdentifier => "Practice";

	/// <summary>
	/// Overrides the base page's rendering with a custom layout keyed by the route Id.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder) {
		__builder.OpenComponent<CascadingDisplayState<PracticeDisplayModel>>(0);
		__builder.AddAttribute(1, "ModelId", RuntimeHelpers.TypeCheck<Guid>(Id));
		__builder.AddAttribute(2, "ChildContent", (RenderFragment<DisplayDataSource<PracticeDisplayModel>>)((DisplayDataSource<PracticeDisplayModel> dataSource) => (RenderFragment)delegate(RenderTreeBuilder __builder2) {
			__builder2.OpenElement(3, "breezer-page");
			__builder2.AddAttribute(4, "class", "br-display");
			__builder2.OpenComponent<BackLink<PracticeDisplayModel>>(5);
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(6, "\r\n\t\t");
			__builder2.OpenElement(7, "header");
			__builder2.OpenElement(8, "h1");
			// The null-conditional leaves the heading empty instead of throwing while the model is
			// still null.
			__builder2.AddContent(9, dataSource.ModelToDisplay?.Name);
			__builder2.CloseElement();
			// The actions need a model instance, so they are added only after the model has
			// loaded.
			if (dataSource.ModelToDisplay != null) {
				__builder2.OpenComponent<DisplayActions<PracticeDisplayModel>>(10);
				__builder2.AddAttribute(11, "Model", RuntimeHelpers.TypeCheck<PracticeDisplayModel>(dataSource.ModelToDisplay));
				__builder2.CloseComponent();
			}
			__builder2.CloseElement();
			__builder2.AddMarkupContent(12, "\r\n\t\t");
			__builder2.OpenElement(13, "content");
			if (dataSource.ModelToDisplay == null) {
				__builder2.OpenComponent<LoadingSpinner>(14);
				__builder2.CloseComponent();
			}
			else {
				__builder2.OpenComponent<PracticeUserList>(15);
				// Hands the loaded practice's Id, typed as a nullable Guid, to the user list as
				// its DefaultPracticeId.
				__builder2.AddAttribute(16, "DefaultPracticeId", RuntimeHelpers.TypeCheck<Guid?>(dataSource.ModelToDisplay.Id));
				__builder2.CloseComponent();
			}
			__builder2.CloseElement();
			__builder2.CloseElement();
		}));
		__builder.CloseComponent();
	}
}
