using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.Controller;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching a Controller Delete modal.
/// </summary>
public class ControllerDeleteModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;
    [Inject] public IControllerDisplayModelService _displayModelService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for deleting a controller.
    /// </summary>
    /// <param name="controller">The controller to delete.</param>
    /// <returns>True if the user deleted the controller.</returns>
    public async Task<bool> LaunchDeleteModal(ControllerModel controller)
    {
        var modalParameters = new ModalParameters
                              {
                                  { "Controller", controller }
                              };

        var result = await _modalService.Show<ControllerDeleteModal>($"Delete Controller {controller.SerialNumber}", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Loads the controller first so the title can show its serial number, then reuses the overload
    /// above.
    /// </summary>
    public async Task<bool> LaunchDeleteModal(Guid controllerId)
    {
        var controller = await _displayModelService.Get(controllerId);

        return await LaunchDeleteModal(controller);
    }
}
