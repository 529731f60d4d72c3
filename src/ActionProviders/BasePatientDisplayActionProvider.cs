/*
 * Supplies the actions for a displayed patient through an injected auto-display helper. The class
 * is abstract, so only a subclass of it can be instantiated.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePatientDisplayActionProvider
        : ActionProvider<DisplayModelActionContext<PatientDisplayModel>>
    {
        [Inject]
        public required AutoDisplayActionHelper<PatientWebEntityConfig, PatientDisplayModel, AutoPatientDisplayPage> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// The display context is not passed to the helper; the helper's list comes back as an
        /// already completed task.
        /// </summary>
        public override Task<List<UIAction<DisplayModelActionContext<PatientDisplayModel>>>> GetActions(
            DisplayModelActionContext<PatientDisplayModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
}
