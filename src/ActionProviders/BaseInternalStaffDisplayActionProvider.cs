/*
 * Supplies the InternalStaffModel display page's actions by delegating to an injected display
 * helper typed with the staff config, model and page. The class is abstract, so concrete providers
 * derive from it.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseInternalStaffDisplayActionProvider : ActionProvider<DisplayModelActionContext<InternalStaffModel>>
{
    [Inject]
    public required AutoDisplayActionHelper<InternalStaffWebEntityConfig, InternalStaffModel, AutoInternalStaffDisplayPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context goes unused, and the helper's list is returned as an already completed task.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<InternalStaffModel>>>> GetActions(DisplayModelActionContext<InternalStaffModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
