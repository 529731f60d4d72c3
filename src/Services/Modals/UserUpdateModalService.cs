/*
 * Opens the user update modal for a given user. The BaseUserModel is first mapped to a
 * UserEditRetrieveModel, which is passed to the modal, and the modal's bool result is returned
 * once it closes.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages.User;
using Breezer.DependencyInjection;
using Breezer.Mapping;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.Modals;

/// <summary>
/// Service for launching User Update modals.
/// </summary>
public class UserUpdateModalService
{
    [Inject] public IModalService _modalService { protected get; init; } = null!;
    [Inject] public BreezerMapper _mapper { protected get; init; } = null!;

    /// <summary>
    /// Launches the modal for updating a user.
    /// </summary>
    public async Task<bool> LaunchUpdateUserModal(BaseUserModel model)
    {
        // The modal edits this mapped object, a different type from the caller's model, not the
        // BaseUserModel itself.
        var updateModel = await _mapper.Map<BaseUserModel, UserEditRetrieveModel>(model);

        var modalParameters = new ModalParameters { { "Model", updateModel } };

        // The title is built from the original model's first and last names.
        var result = await _modalService.Show<UpdateUserModal>($"Update info for {model.FirstName} {model.LastName}", modalParameters).Result;

        return result.GetBoolResult();
    }
}
