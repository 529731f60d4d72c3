/*
 * Backs the dialog that creates a clinical report plot. A blank edit model is set synchronously in
 * OnInitialized, so the form appears on the first render. A valid submit sends the edit model
 * itself to the insert call, with no mapping step, and closes the dialog with an Ok result.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;

namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages;
public class ClinicalReportPlotInsertModal : BaseSyritecInsertUpdateModal<ClinicalReportPlotEditRetrieveModel>
{
    #region Injected Services
    [Inject]
    public IClinicalReportPlotsConfigWebService _configService { protected get; init; } = default!;
    #endregion

    protected override void OnInitialized()
    {
        modelForEdit = new ClinicalReportPlotEditRetrieveModel();
    }

    protected override async Task OnValidSubmit()
    {
        await _configService.InsertClinicalReportPlot(modelForEdit);
        await Modal.CloseAsync(Blazored.Modal.Services.ModalResult.Ok(true));
    }
}
