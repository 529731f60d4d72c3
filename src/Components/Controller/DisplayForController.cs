/*
 * Shows a controller read-only, as up to three labelled fields: assigned practice, assigned
 * patient and notes. Each field is rendered only when its value is non-null, and the practice
 * field also needs the current user to be a Syritec user. The user context is loaded once in
 * OnInitializedAsync. Until that finishes, _userContext is null and the practice field is left
 * out. Blazor renders again when the async initialisation completes.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.DisplayFor;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Controller;

[Authorize]
public class DisplayForController
	: DisplayFor<ControllerModel>
{
	/// <summary>
	/// Null until OnInitializedAsync completes, which hides the practice field during the first
	/// render.
	/// </summary>
	private DataViewerUserContextModel? _userContext;

	[Inject]
	private UserContextModelProvider _userContextProvider { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The practice is shown only to Syritec users and only when one is assigned. Value must
		// not be null here.
		if (_userContext?.IsSyritecUser == true && Value.AssignedPractice is not null)
		{
			builder.OpenComponent<FormField>(0);
			builder.AddAttribute(1, "Label", "Assigned Practice");
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<SummaryFor<PracticeSummaryModel>>(3);
				content.AddAttribute(4, "Value", Value.AssignedPractice);
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}

		if (Value.AssignedPatientIdentifier != null)
		{
			builder.OpenComponent<FormField>(5);
			builder.AddAttribute(6, "Label", "Assigned Patient");
			builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(8, "assigned-patient");
				// A non-null identifier is prefixed, so an identifier 42 is shown as "Patient 42".
				content.AddContent(10, "Patient " + Value.AssignedPatientIdentifier);
				content.CloseElement();
			}));
			builder.CloseComponent();
		}

		if (Value.Notes != null)
		{
			builder.OpenComponent<FormField>(11);
			builder.AddAttribute(12, "Label", "Notes");
			builder.AddAttribute(13, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenElement(14, "notes");
				content.AddContent(16, Value.Notes);
				content.CloseElement();
			}));
			builder.CloseComponent();
		}
	}

	protected override async Task OnInitializedAsync()
	{
		_userContext = await _userContextProvider.GetAsync();
	}
}
