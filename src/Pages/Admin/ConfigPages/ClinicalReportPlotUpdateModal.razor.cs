/*
 * Backs the dialog that edits an existing clinical report plot. The plot is loaded by ModelId
 * during initialisation, and the base class draws nothing until it arrives. A valid submit sends
 * the edit model straight to the update call, with no mapping step, then closes the dialog with an
 * Ok result.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
public class ClinicalReportPlotUpdateModal : BaseSyritecInsertUpdateModal<ClinicalReportPlotEditRetrieveModel>
{
    #region parameters
    [Parameter]
    public Guid ModelId { get; set; }
    #endregion

    #region injected services
    [Inject]
    public IClinicalReportPlotsConfigWebService _configService { protected get; init; } = default!;
    #endregion

    protected override async Task OnInitializedAsync()
    {
        modelForEdit = await _configService.GetPlotForEdit(ModelId);
    }

    protected override async Task OnValidSubmit()
    {
        await _configService.UpdateClinicalReportPlot(modelForEdit);
        await Modal.CloseAsync(Blazored.Modal.Services.ModalResult.Ok(true));
    }
}
