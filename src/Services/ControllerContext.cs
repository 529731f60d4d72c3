/*
 * Holds the controller the UI is currently working with and raises ContextChanged each time it is
 * set. The controller can be set from a model directly, or loaded by id through the injected
 * display service.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.DependencyInjection;
using Breezer.Utilities;

namespace SyriTec.DataViewer.Web.UI.Services;

public class ControllerContext
{
    [Inject] public IControllerDisplayModelService _controllerDisplayService { private get; init; }

    private ControllerModel controllerContext;
    public event EventHandler<ControllerModel> ContextChanged;

    public void SetContext(ControllerModel controller)
    {
        controllerContext = controller;
        ContextChanged?.Invoke(this, controller);
    }

    /// <summary>
    /// Awaits the display service lookup, then goes through the model overload, so subscribers are
    /// notified the same way in both cases.
    /// </summary>
    public async Task SetContext(Guid controllerId)
    {
        var controller = await _controllerDisplayService.Get(controllerId);
        SetContext(controller);
    }

    public ControllerModel GetContext()
    {
        return controllerContext;
    }
}
