/*
 * Supplies page-level actions for the patient list through an injected auto-list helper typed by
 * the patient config, list model and list page. Being abstract, it serves only as a base.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePatientListActionProvider
        : ActionProvider<ListActionContext<PatientListModel>>
    {
        [Inject]
        public required AutoListActionHelper<PatientWebEntityConfig, PatientListModel, AutoPatientListPage> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// Does not pass the list context on, and returns the helper's list as a completed task.
        /// </summary>
        public override Task<List<UIAction<ListActionContext<PatientListModel>>>> GetActions(
            ListActionContext<PatientListModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
}
