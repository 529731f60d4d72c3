/*
 * Runs a modal form that allocates a controller to a practice. On initialisation, a supplied
 * ControllerId is used to fetch the controller, and its current practice is pre-filled; with no
 * id, the editor is told to let the user choose the controller. The render shows a spinner until
 * _parameters exists and a modal spinner while a submit is running; otherwise it shows the
 * validated form. A valid submit cancels when nothing changed and asks for confirmation before
 * taking a controller away from another practice. It then calls the allocation API and closes with
 * Ok(true).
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
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using Breezer.Web.UI.Components.Forms.EditorFor;
using SyriTec.DataViewer.Web.UI.ApiClient;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Breezer.Web.ApiClient;

namespace SyriTec.DataViewer.Web.UI.Pages.PracticeControllerAllocation;

[Authorize]
public class ControllerAllocationModal : ComponentBase
{
	[Inject] MessageBoxService _messageBoxService { get; set; } = null!;
	[Inject] ControllerApiClient _controllerApiClient { get; set; } = null!;
	[Inject] ControllerAllocationApiClient _controllerAllocationApiClient { get; set; } = null!;

	[CascadingParameter] public BlazoredModalInstance Modal { get; set; } = null!;

	[Parameter]
	public Guid? ControllerId { get; set; }


	/// <summary>
	/// Stays null until OnInitializedAsync builds it. The render uses null to mean the data is
	/// still loading.
	/// </summary>
	private PracticeControllerAllocationParametersModel? _parameters;
	/// <summary>
	/// Set to true for the duration of a submit. It blocks a second submit and swaps the form for
	/// the modal spinner.
	/// </summary>
	private bool _loading;

	/// <summary>
	/// True only when no ControllerId was passed. It is forwarded to the editor as EditController.
	/// </summary>
	private bool _editController { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "controller-allocation-modal");
		__builder.AddAttribute(1, "b-97x0wv4tpo");
		// Order matters here: the missing-data spinner takes precedence over the submit spinner,
		// and the form shows only when neither applies.
		if (_parameters is null)
		{
			__builder.OpenComponent<global::Breezer.Web.UI.Components.LoadingSpinner>(2);
			__builder.CloseComponent();
		}
		else if (_loading)
		{
			__builder.OpenComponent<global::SyriTec.DataViewer.Web.UI.Components.ModalLoadingSpinner>(3);
			__builder.CloseComponent();
		}
		else
		{
			__builder.OpenComponent<EditForm>(4);
			__builder.AddAttribute(5, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Object>(_parameters));
			__builder.AddAttribute(6, "OnValidSubmit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Forms.EditContext>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Forms.EditContext>(this, OnValidSubmit)));
			__builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)((EditContext context) => (__builder2) =>
			{
				// Attaches the model's FluentValidation rules to the EditContext, so OnValidSubmit
				// fires only when _parameters passes them.
				__builder2.OpenComponent<FluentValidationValidator>(8);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(9, "\r\n\t\t\t\t");
				__builder2.OpenComponent<global::SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation.EditorForPracticeControllerAllocationParametersModel>(10);
				__builder2.AddAttribute(11, "EditController", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Boolean>(_editController));
				__builder2.AddAttribute(12, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::SyriTec.DataViewer.Web.Shared.Models.PracticeControllerAllocationParametersModel>(_parameters!));
				// The editor hands back a model, and that model replaces _parameters.
				__builder2.AddAttribute(13, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::SyriTec.DataViewer.Web.Shared.Models.PracticeControllerAllocationParametersModel>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::SyriTec.DataViewer.Web.Shared.Models.PracticeControllerAllocationParametersModel>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<global::SyriTec.DataViewer.Web.Shared.Models.PracticeControllerAllocationParametersModel>(this, __value => _parameters = __value, _parameters!))));
				// Identifies _parameters as the bound field, so validation messages can be tied to
				// it.
				__builder2.AddAttribute(14, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Linq.Expressions.Expression<global::System.Func<global::SyriTec.DataViewer.Web.Shared.Models.PracticeControllerAllocationParametersModel>>>(() => _parameters!));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(15, "\r\n\t\t\t\t");
				__builder2.AddMarkupContent(16, "<button class=\"button confirm\" type=\"submit\" b-97x0wv4tpo>Allocate Controller</button>");
			}
			));
			__builder.CloseComponent();
		}
		__builder.CloseElement();
	}

	protected override async Task OnInitializedAsync()
	{
		base.OnInitialized();
		ControllerModel? controller = null;

		// With no id, the user must pick the controller in the editor.
		_editController = ControllerId is null;
		controller = ControllerId is not null ? (await _controllerApiClient.Get(ControllerId!.Value)) : null;

		// Practice starts as the controller's current practice, or null when there is no
		// controller.
		_parameters = new PracticeControllerAllocationParametersModel()
		{
			Controller = controller,
			Practice = controller?.AssignedPractice
		};

		StateHasChanged();
	}

	private async Task OnValidSubmit()
	{
		// A submit arriving while another one is still awaiting returns immediately.
		if (_loading)
			return;
		_loading = true;
		StateHasChanged();

		// If the controller is already assigned to the selected practice (compared with ==), the
		// modal is cancelled with no API call. _loading is left true because the modal is closing
		// anyway.
		if (_parameters!.Controller is not null && _parameters.Controller.AssignedPractice == _parameters.Practice)
		{
			await Modal.CancelAsync();
			return;
		}

		try
		{
			// If the user declines, nothing is allocated, and the finally block brings the form
			// back.
			var confirmed = await ConfirmSubmit();
			if (confirmed)
			{
				// The modal closes only after the allocation call completes successfully.
				await _controllerAllocationApiClient.AllocateControllerToPractice(_parameters);
				await Modal.CloseAsync(ModalResult.Ok<bool>(true));
			}
		}
		finally
		{
			// Also reset when the allocation throws, so the form comes back and can be submitted again.
			_loading = false;
			StateHasChanged();
		}
	}

	private async Task<bool> ConfirmSubmit()
	{
		// Prompts only when the controller already has a practice whose Id differs from the
		// selected one. For example, assigned Id A and selected B prompts; an unassigned
		// controller returns true with no prompt.
		if (_parameters!.Controller.AssignedPractice is not null && _parameters.Controller?.AssignedPractice?.Id != _parameters.Practice?.Id)
		{
			// Returns the user's answer, which decides whether OnValidSubmit allocates.
			return await _messageBoxService.ConfirmationPrompt("Are you sure?", $"The controller {_parameters.Controller.SerialNumber} is currently assigned to the practice {_parameters.Controller.AssignedPractice.Name}. Completing this action will cause {_parameters.Controller.AssignedPractice.Name} to lose access.");
		}

		return true;
	}
}
