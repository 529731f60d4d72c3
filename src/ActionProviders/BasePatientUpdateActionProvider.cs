/*
 * Supplies the actions for editing a patient by forwarding to an injected auto-update helper typed
 * by the patient config, edit-retrieve model and update model. It is abstract and serves as a
 * base.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using NodaTime;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePatientUpdateActionProvider
        : ActionProvider<UpdateModelActionContext<PatientEditRetrieveModel>>
    {
        [Inject]
        public required AutoUpdateActionHelper<PatientWebEntityConfig, PatientEditRetrieveModel, PatientUpdateModel> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// The record being edited in the context is not consulted; the helper's list is returned
        /// as a completed task.
        /// </summary>
        public override Task<List<UIAction<UpdateModelActionContext<PatientEditRetrieveModel>>>> GetActions(
            UpdateModelActionContext<PatientEditRetrieveModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
}
