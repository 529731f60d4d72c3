/*
 * Backs the dialog that creates an alarm mapping, starting from a blank edit model. On a valid
 * submit the config service first checks whether the Code and Index pair is already taken. If it
 * is free, the model is mapped to insert parameters and inserted, and the dialog closes with an Ok
 * result.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
public class AlarmMappingInsertModal : BaseSyritecInsertUpdateModal<AlarmMappingEditRetrieveModel>
{
    #region injected services
    [Inject]
    public IReportAlarmMappingConfigWebService _configService { protected get; init; } = default!;

    [Inject]
    public MessageBoxService _messageBoxService { protected get; init; } = default!;
    #endregion

    protected override Task OnInitializedAsync()
    {
        modelForEdit = new AlarmMappingEditRetrieveModel();
        return Task.CompletedTask;
    }

    protected override async Task OnValidSubmit()
    {
        // Returning here leaves the dialog open with the entered values, so the user can choose
        // another Code or Index.
        if (await _configService.CodeAndIndexInUse(modelForEdit.Code, modelForEdit.Index))
        {
            await _messageBoxService.InfoMessageBox("Code and Index in use", "Alarms must have a unique Code and Index.", "OK");
            return;
        }
        AlarmMappingInsertParametersModel updateModel = await _mapper.Map<AlarmMappingEditRetrieveModel, AlarmMappingInsertParametersModel>(modelForEdit, "");
        var res = await _configService.InsertAlarm(updateModel);
        await Modal.CloseAsync(Blazored.Modal.Services.ModalResult.Ok(true));
        // The dialog has already closed by this point, so this notice appears on its own.
        if (res == false)
        {
            await _messageBoxService.InfoMessageBox("Error", "There was an error when creating the alarm.", "OK");
        }
    }
}
