using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching Alarms Setting Insert and Update modals.
/// </summary>
public class AlarmMappingUpdateModalService
{
    /// <summary>
    /// Injected by the dependency container; must be set before any launch method runs.
    /// </summary>
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for updating an alarm.
    /// </summary>
    /// <param name="alarmId">The updated alarm Id.</param>
    /// <param name="alarmName">The updated alarm name.</param>
    public async Task<bool> LaunchUpdateModal(Guid alarmId, string alarmName)
    {
        // The modal loads the alarm itself from this id, so the parameter name must match its
        // ModelId parameter.
        var modalParameters = new ModalParameters
                              {
                                  { "ModelId", alarmId },
                              };

        var result = await _modalService.Show<AlarmMappingUpdateModal>($"Update Alarm {alarmName}", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Launches the modal for adding an alarm.
    /// </summary>
    public async Task<bool> LaunchInsertModal()
    {
        var modalParameters = new ModalParameters();

        var result = await _modalService.Show<AlarmMappingInsertModal>($"Add New Alarm", modalParameters).Result;

        return result.GetBoolResult();
    }
}
