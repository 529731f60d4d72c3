/*
 * Supplies per-row actions on the patient list through an injected list-item helper that is also
 * typed by the patient update model. The class is abstract and serves as a base.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePatientListItemActionProvider
        : ActionProvider<ListItemModelActionContext<PatientListModel>>
    {
        [Inject]
        public required AutoListItemActionHelper<PatientWebEntityConfig, PatientListModel, PatientUpdateModel, AutoPatientListPage> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// The row context is not read, so the actions do not depend on the patient in the row.
        /// </summary>
        public override Task<List<UIAction<ListItemModelActionContext<PatientListModel>>>> GetActions(
            ListItemModelActionContext<PatientListModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
}
