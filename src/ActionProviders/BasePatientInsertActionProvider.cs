/*
 * Supplies the actions for inserting a patient by forwarding to an injected auto-insert helper
 * typed by the patient config, the edit-retrieve model and the update model. The concrete subclass
 * uses this unchanged.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Popup;
using SyriTec.DataViewer.Web.Shared.Models;
using NodaTime;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePatientInsertActionProvider
        : ActionProvider<InsertModelActionContext<PatientEditRetrieveModel>>
    {
        /// <summary>
        /// Required and init-only: whatever creates the provider must supply the helper, and it
        /// stays fixed afterwards.
        /// </summary>
        [Inject]
        public required AutoInsertActionHelper<PatientWebEntityConfig, PatientEditRetrieveModel, PatientUpdateModel> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// The context is unused, and the helper's result is wrapped in a completed task.
        /// </summary>
        public override Task<List<UIAction<InsertModelActionContext<PatientEditRetrieveModel>>>> GetActions(
            InsertModelActionContext<PatientEditRetrieveModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
    public class PatientInsertActionProvider
        : BasePatientInsertActionProvider;
}
