/*
 * Supplies the actions for inserting a practice through an injected auto-insert helper typed by
 * the practice config, edit-retrieve model and update model. The concrete subclass adds nothing.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public abstract class BasePracticeInsertActionProvider
        : ActionProvider<InsertModelActionContext<PracticeEditRetrieveModel>>
    {
        /// <summary>
        /// Must be set at creation because it is required and init-only; only this class and its
        /// subclasses can read it.
        /// </summary>
        [Inject]
          public required AutoInsertActionHelper<PracticeWebEntityConfig, PracticeEditRetrieveModel, PracticeUpdateModel> AutoActionHelper { protected get; init; } 
        
        /// <summary>
        /// The context is not passed to the helper, and the helper's list comes back as an already
        /// completed task.
        /// </summary>
        public override Task<List<UIAction<InsertModelActionContext<PracticeEditRetrieveModel>>>> GetActions(
            InsertModelActionContext<PracticeEditRetrieveModel> context)
            => Task.FromResult(AutoActionHelper.GetActions());
    }
    
    public class PracticeInsertActionProvider
        : BasePracticeInsertActionProvider;
}
