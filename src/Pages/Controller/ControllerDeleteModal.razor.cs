/*
 * Shows a deletion confirmation in a modal and only deletes after the user types the controller's
 * serial number exactly. Each edit in the text box goes through OnConfirmStringChanged, which
 * stores the text and re-renders. Re-rendering re-evaluates whether the Delete button is disabled.
 * OnDelete checks the same match again, then calls the soft-delete service and closes the modal
 * with a positive result.
 */
using System;
using System.Linq.Expressions;
using System.Text.Json;
using System.Web;
using Blazored.FluentValidation;
using SyriTec.DataViewer.Web.Shared;
using SyriTec.DataViewer.Web.Shared.Dtos;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.Patients;
using SyriTec.DataViewer.Web.Shared.Models.Practices;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Common.Avatars;
using Breezer.Config;
using Breezer.Mapping;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using SyriTec.DataViewer.Web.Shared.Validation;
using Blazored.Modal;
using Blazored.Modal.Services;
using FluentValidation;
using System.Threading.Tasks;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared;

namespace SyriTec.DataViewer.Web.UI.Pages.Controller;

[Authorize]
public class ControllerDeleteModal : ComponentBase
{
	/// <summary>
	/// Service that OnDelete calls to delete the controller.
	/// </summary>
	[Inject] private IControllerSoftDeleteWebService _controllerDeleteService { get; set; } = null!;

	/// <summary>
	/// Modal instance cascaded by the surrounding modal host. OnDelete closes it and Cancel cancels
	/// it.
	/// </summary>
	[CascadingParameter] public BlazoredModalInstance Modal { get; set; } = null!;

	[Parameter]
	[EditorRequired]
	public required ControllerModel Controller { get; set; }

	/// <summary>
	/// Text typed so far. It is compared with the C# string operators, which are ordinal and
	/// case-sensitive.
	/// </summary>
	private string confirmString = "";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "controller-delete-modal");
		__builder.AddAttribute(1, "b-1ytmpu13s9");
		__builder.AddMarkupContent(2, "<p b-1ytmpu13s9>This operation will delete all associated controller data.</p>\r\n\t");
		__builder.OpenElement(3, "p");
		__builder.AddAttribute(4, "b-1ytmpu13s9");
		__builder.AddContent(5, "Enter '");
		// Shows the exact text the user has to type.
		__builder.AddContent(6, this.Controller.SerialNumber);
		__builder.AddContent(7, "' to confirm deletion");
		__builder.CloseElement();
		__builder.AddMarkupContent(8, "\r\n\t");
		__builder.OpenComponent<global::Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<string>>(9);
		__builder.AddAttribute(10, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>(confirmString));
		// Every edit is routed to OnConfirmStringChanged, so confirmString always holds the
		// editor's current text.
		__builder.AddAttribute(11, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::System.String>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, OnConfirmStringChanged)));
		__builder.CloseComponent();
		__builder.CloseElement();
		__builder.AddMarkupContent(12, "\r\n");
		__builder.OpenElement(13, "button");
		__builder.AddAttribute(14, "class", "button confirm");
		__builder.AddAttribute(15, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnDelete));
		// Re-evaluated on each render. For serial "ABC123", typing "abc123" keeps the button
		// disabled because the comparison is case-sensitive.
		__builder.AddAttribute(16, "disabled", confirmString != this.Controller.SerialNumber);
		__builder.AddAttribute(17, "b-1ytmpu13s9");
		__builder.AddContent(18, "Delete");
		__builder.CloseElement();
	}

	private void OnConfirmStringChanged(string confirmString)
	{
		// StateHasChanged is needed so the disabled attribute on the Delete button is recomputed
		// after this edit.
		this.confirmString = confirmString;
		StateHasChanged();
	}

	private async Task Cancel()
	{
		await Modal.CancelAsync();
	}

	private async Task OnDelete()
	{
		// Repeats the match test at click time, so a click with non-matching text does nothing.
		if (confirmString == Controller.SerialNumber)
		{
			// The modal only closes after the delete call completes. If the call throws,
			// CloseAsync is never reached and the modal stays open.
			await _controllerDeleteService.DeleteController(Controller.Id, true);
			// Ok(true) tells whoever opened the modal that the delete went through.
			await Modal.CloseAsync(ModalResult.Ok<bool>(true));
		}
	}
}
