/*
 * Base for controller-bound pages: each parameter update points the shared ControllerContext at
 * ControllerId, and the page re-renders whenever that context changes.
 */
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages;
public class BaseControllerPage : ComponentBase, IDisposable {
	[Parameter]
	public Guid ControllerId { get; set; }

	[Inject]
	public ControllerContext ControllerContext { get; set; } = default!;

	public override async Task SetParametersAsync(ParameterView parameters) {
		parameters.SetParameterProperties(this);
		// Unsubscribing first stops repeated parameter updates from adding the handler more than
		// once.
		ControllerContext.ContextChanged -= HandleContextChanged;
		ControllerContext.ContextChanged += HandleContextChanged;

		if (ControllerId == Guid.Empty) {
			throw new Exception($"Pages inheriting from {nameof(BaseControllerPage)} requires a {nameof(ControllerId)} parameter.");
		}

		// The context is loaded only when it is empty or holds another controller, which avoids
		// reloading when the Id is unchanged.
		if (ControllerContext.GetContext()?.Id != ControllerId) {
			await ControllerContext.SetContext(ControllerId);
		}

		// The parameters were already copied above, so the base gets an empty view and only runs
		// its lifecycle.
		await base.SetParametersAsync(ParameterView.Empty);
	}

	protected void HandleContextChanged(object? sender, ControllerModel model) {
		StateHasChanged();
	}

	public void Dispose() {
		ControllerContext.ContextChanged -= HandleContextChanged;
	}
}
