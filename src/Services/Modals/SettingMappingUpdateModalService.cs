using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
using Breezer.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching Setting Insert and Update modals.
/// </summary>
public class SettingMappingUpdateModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for updating a setting.
    /// </summary>
    /// <param name="settingsId">The updated setting Id.</param>
    /// <param name="settingName">The updated setting name.</param>
    public async Task<bool> LaunchUpdateModal(Guid settingsId, string settingName)
    {
        // The key must match the modal's ModelId parameter, which loads the setting.
        var modalParameters = new ModalParameters
                              {
                                  { "ModelId", settingsId },
                              };

        var result = await _modalService.Show<SettingMappingUpdateModal>($"Update Setting {settingName}", modalParameters).Result;

        return result.GetBoolResult();
    }

    /// <summary>
    /// Launches the modal for adding a setting.
    /// </summary>
    public async Task<bool> LaunchInsertModal()
    {
        var modalParameters = new ModalParameters();

        var result = await _modalService.Show<SettingMappingInsertModal>($"Add New Setting", modalParameters).Result;

        return result.GetBoolResult();
    }
}
