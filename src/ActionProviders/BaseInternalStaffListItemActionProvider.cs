/*
 * Supplies the per-item actions for rows of the InternalStaffModel list page through an injected
 * list-item helper. Unlike the list helper, it is also typed with InternalStaffUpdateModel.
 * Concrete providers derive from this abstract class.
 */
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.Pages.Auto;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseInternalStaffListItemActionProvider : ActionProvider<ListItemModelActionContext<InternalStaffModel>>
{
    [Inject]
    public required AutoListItemActionHelper<InternalStaffWebEntityConfig, InternalStaffModel, InternalStaffUpdateModel, AutoInternalStaffListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, and the helper's result is returned through Task.FromResult without
    /// awaiting anything.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<InternalStaffModel>>>> GetActions(ListItemModelActionContext<InternalStaffModel> context) => Task.FromResult(AutoActionHelper.GetActions());
}
