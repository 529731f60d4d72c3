/*
 * Modal for editing an existing setting mapping. It loads the model by ModelId on initialization.
 * On a valid submit it maps the model to update parameters, sends the update and closes with
 * Ok(true).
 */
using SyriTec.DataViewer.Web.Shared.Services;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;

public class SettingMappingUpdateModal:BaseSyritecInsertUpdateModal<SettingMappingEditRetrieveModel>
{
        [Inject]public IReportSettingMappingConfigWebService _reportSettingsService { protected get; init; } = default!;

        /// <summary>
        /// Must be set by the opener before initialization, because OnInitializedAsync loads the
        /// model by this id.
        /// </summary>
        [Parameter]public Guid ModelId { get; set; }

        protected override async Task OnInitializedAsync()
        {
	        modelForEdit = await  _reportSettingsService.GetSettingMappingForEdit(ModelId);

        }

        protected override async Task OnValidSubmit()
        {
             var req = await _mapper.Map<SettingMappingEditRetrieveModel, SettingMappingUpdateParametersModel>(modelForEdit);
             // Unlike the insert modal, no name uniqueness check is made before updating.
             await _reportSettingsService.UpdateSetting(req);
             await Modal.CloseAsync(ModalResult.Ok(true));
        }
}
