/*
 * Edits a data plot series without saving it. The caller supplies modelForEdit as a parameter, and
 * a valid submit closes the dialog with the edited model itself as the Ok result, so whoever
 * opened the dialog must store it.
 */
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Client;
using Breezer.Web.Shared.Services.Crud;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using Blazored.Modal.Services;
using Breezer.Config;
namespace SyriTec.DataViewer.Web.UI.Pages.Admin.ConfigPages
{
    public class DataPlotSeriesInsertUpdateModal : BaseSyritecInsertUpdateModal<DataPlotSeriesEditRetrieveModel>
    {
        protected override async Task OnValidSubmit()
        {
            await Modal.CloseAsync(Blazored.Modal.Services.ModalResult.Ok(modelForEdit));
        }
    }
}
