/*
 * Backs the dialog that edits an existing alarm mapping. The edit model is fetched by ModelId when
 * the component initialises, and the base class draws nothing until it arrives. A valid submit
 * maps the model to update parameters and saves it, then closes the dialog with an Ok result.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.ApiClient;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
public class AlarmMappingUpdateModal : BaseSyritecInsertUpdateModal<AlarmMappingEditRetrieveModel>
{
    #region parameters
    [Parameter]
    public Guid ModelId { get; set; }
    #endregion

    #region injected services
    [Inject]
    public IReportAlarmMappingConfigWebService _reportAlarmConfigService { protected get; init; } = default!;
    #endregion

    protected override async Task OnInitializedAsync()
    {
        modelForEdit = await _reportAlarmConfigService.GetAlarmMappingForEdit(ModelId);
    }

    protected override async Task OnValidSubmit()
    {
        AlarmMappingUpdateParametersModel updateModel = await _mapper.Map<AlarmMappingEditRetrieveModel, AlarmMappingUpdateParametersModel>(modelForEdit, "");
        await _reportAlarmConfigService.UpdateAlarm(updateModel);
        await Modal.CloseAsync(Blazored.Modal.Services.ModalResult.Ok(true));
    }
}
