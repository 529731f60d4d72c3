/*
 * Small services that open Blazored modals with the right component, title and parameters. Each
 * awaits the modal's result and reduces it to a bool through GetBoolResult. Cancelling gives
 * false; otherwise the modal's returned data decides.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.Pages.Controller;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using SyriTec.DataViewer.Web.UI.Pages.PracticeControllerAllocation;
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Services;

public static class ModalExtensions
{
    /// <summary>
    /// When not cancelled, Data must be a boxed bool. Unboxing null or another type throws instead
    /// of returning false.
    /// </summary>
    public static bool GetBoolResult(this ModalResult result)
    {
        // ReSharper disable once CanSimplifyTernaryToNullCoalescing
        return result.Cancelled ? false : (bool)result.Data;
    }
}

public class ControllerAllocationModalService
{
    [Inject] public IModalService _modalService { protected get; init; }

    public async Task<bool> LaunchAddModal(
        Guid? controllerId = null,
        string controllerSerial = "")
    {
        ModalParameters modalParameters = new ModalParameters();
        // ControllerId is passed even when null, leaving the modal to handle the unselected case.
        modalParameters.Add(nameof(ControllerAllocationModal.ControllerId), controllerId);
        // For example, an id with serial "S100" gives "Allocate Controller S100". A null id gives
        // the plain title and ignores the serial.
        var title = controllerId == null
            ? "Allocate Controller"
            : $"Allocate Controller {controllerSerial}";
        var returnedModal = _modalService.Show<ControllerAllocationModal>(title, modalParameters);
        return (await returnedModal.Result).GetBoolResult();
    }
}

public class DownloadControllerDataModalService
{
    [Inject] public IModalService _modalService { protected get; init; }

    public async Task<bool> LaunchDownloadModal(ControllerModel controller)
    {
        ModalParameters modalParameters = new ModalParameters();
        // The modal receives the whole controller model, while the title shows only its serial
        // number.
        modalParameters.Add(nameof(DownloadControllerDataModal.Controller), controller);
        var returnedModal = _modalService.Show<DownloadControllerDataModal>(
            $"Download source files for controller {controller.SerialNumber}",
            modalParameters);
        return (await returnedModal.Result).GetBoolResult();
    }
}

/// <summary>
/// The two model types are passed straight through to the generic insert and update modals. This
/// one service shape serves any entity that has edit and update models.
/// </summary>
public class InsertUpdateModalService<TEditModel, TUpdateModel> 
    where TEditModel : IEntityEditRetrieveModel
    where TUpdateModel : IEntityUpdateModel
{
    [Inject] public IModalService _modalService { protected get; init; }

    public async Task<bool> LaunchAddModal(string title)
    {
        ModalParameters modalParameters = new ModalParameters();
        // An insert starts from no record, so no parameters are added.
        var returnedModal = _modalService.Show<SyritecInsertModal<TEditModel, TUpdateModel>>(title, modalParameters);
        return (await returnedModal.Result).GetBoolResult();
    }

    public async Task<bool> LaunchUpdateModal(Guid modelId, string title)
    {
        ModalParameters modalParameters = new ModalParameters();
        // ModelId tells the update modal which record to load.
        modalParameters.Add(nameof(SyritecUpdateModal<TEditModel, TUpdateModel>.ModelId), modelId);
        var returnedModal = _modalService.Show<SyritecUpdateModal<TEditModel, TUpdateModel>>(title, modalParameters);
        return (await returnedModal.Result).GetBoolResult();
    }
}
