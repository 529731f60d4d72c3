/*
 * Supplies the list-level actions for the InternalStaffModel list page through an injected list
 * helper typed with the staff config, model and list page. Concrete providers derive from this
 * abstract class.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseInternalStaffListActionProvider : ActionProvider<ListActionContext<InternalStaffModel>>
{
    [Inject]
    public required AutoListActionHelper<InternalStaffWebEntityConfig, InternalStaffModel, AutoInternalStaffListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// Synchronous underneath: the context is ignored and the helper's list is wrapped with
    /// Task.FromResult.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<InternalStaffModel>>>> GetActions(ListActionContext<InternalStaffModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
