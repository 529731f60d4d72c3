using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages.User;

/// <summary>
/// Edits a user's names and admin flag and saves them; the modal closes with true once saved.
/// </summary>
public class UpdateUserModal : BaseSyritecInsertUpdateModal<UserEditRetrieveModel>
{
    [Inject]
    public IUserUpdateWebService _userUpdateService { private get; init; } = default!;

    [Parameter]
    public UserEditRetrieveModel Model { get => modelForEdit; set => modelForEdit = value; }

    protected override async Task OnValidSubmit()
    {
        await _userUpdateService.UpdateUser(modelForEdit);
        await base.OnValidSubmit();
    }
}
