/*
 * Modal for creating a setting mapping. It starts from an empty edit model. On a valid submit it
 * rejects a name already in use, then maps the model to insert parameters, sends them and closes.
 */
using SyriTec.DataViewer.Web.Shared.Services;
using Blazored.Modal.Services;
using Breezer.DependencyInjection;
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

public class SettingMappingInsertModal:BaseSyritecInsertUpdateModal<SettingMappingEditRetrieveModel>
{
        [Inject]public IReportSettingMappingConfigWebService _configService { protected get; init; } = default!;

        [Inject]public MessageBoxService _messageBoxService { protected get; init; } = default!;

        protected override Task OnInitializedAsync()
        {
            // Each modal instance starts from a fresh model, so nothing carries over from an
            // earlier insert.
            modelForEdit = new SettingMappingEditRetrieveModel();
            return Task.CompletedTask;
        }

        protected override async Task OnValidSubmit()
        {
            // The uniqueness check runs before any mapping. On a clash the modal stays open, so
            // the name can be changed.
            if (await _configService.SettingNameInUse(modelForEdit.SettingName))
            {
                await _messageBoxService.InfoMessageBox("Setting Name in use", "Settings must be uniquely named", "OK");
                return;
            }

            var insertModel = await _mapper.Map<SettingMappingEditRetrieveModel, SettingMappingInsertParametersModel>(modelForEdit);
            var res = await _configService.InsertSetting(insertModel);
            // The modal closes with Ok(true) before the insert result is checked, so any error box
            // appears after the modal has closed.
            await Modal.CloseAsync(ModalResult.Ok(true));
            if (!res)
            {
                await _messageBoxService.InfoMessageBox("Error", "There was an error when creating the alarm.", "OK");
            }
        }
}
