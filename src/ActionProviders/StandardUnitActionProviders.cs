/*
 * Supplies the action lists for standard unit list pages, list rows, the update form and the
 * insert form. Each abstract provider gets an auto-action helper through property injection and
 * returns that helper's actions as an already completed task. The update and insert helpers use
 * the edit model for both of their model type slots, and the empty concrete subclasses expose the
 * update and insert providers unchanged.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;
public abstract class BaseStandardUnitListActionProvider : ActionProvider<ListActionContext<StandardUnitListModel>> {
	/// <summary>
	/// Set once by the injector and readable only from this class and its subclasses.
	/// </summary>
	[Inject]
	public required AutoListActionHelper<StandardUnitWebEntityConfig, StandardUnitListModel, AutoStandardUnitListPage> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<ListActionContext<StandardUnitListModel>>>> GetActions(ListActionContext<StandardUnitListModel> context) {
		// Casting to the base helper keyed by the list context makes the list's element type match
		// what this override must return.
		return Task.FromResult(((BaseAutoActionHelper<StandardUnitWebEntityConfig, ListActionContext<StandardUnitListModel>>)AutoActionHelper).GetActions());
	}
}

public abstract class BaseStandardUnitListItemActionProvider : ActionProvider<ListItemModelActionContext<StandardUnitListModel>> {
	[Inject]
	public required AutoListItemActionHelper<StandardUnitWebEntityConfig, StandardUnitListModel, StandardUnitEditModel, AutoStandardUnitListPage> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<ListItemModelActionContext<StandardUnitListModel>>>> GetActions(ListItemModelActionContext<StandardUnitListModel> context) {
		return Task.FromResult(((BaseAutoActionHelper<StandardUnitWebEntityConfig, ListItemModelActionContext<StandardUnitListModel>>)AutoActionHelper).GetActions());
	}
}

public abstract class BaseStandardUnitUpdateActionProvider : ActionProvider<UpdateModelActionContext<StandardUnitEditModel>> {
	[Inject]
	public required AutoUpdateActionHelper<StandardUnitWebEntityConfig, StandardUnitEditModel, StandardUnitEditModel> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<UpdateModelActionContext<StandardUnitEditModel>>>> GetActions(UpdateModelActionContext<StandardUnitEditModel> context) {
		return Task.FromResult(((BaseAutoActionHelper<StandardUnitWebEntityConfig, UpdateModelActionContext<StandardUnitEditModel>>)AutoActionHelper).GetActions());
	}
}

public class StandardUnitUpdateActionProvider : BaseStandardUnitUpdateActionProvider { }
public abstract class BaseStandardUnitInsertActionProvider : ActionProvider<InsertModelActionContext<StandardUnitEditModel>> {
	[Inject]
	public required AutoInsertActionHelper<StandardUnitWebEntityConfig, StandardUnitEditModel, StandardUnitEditModel> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<InsertModelActionContext<StandardUnitEditModel>>>> GetActions(InsertModelActionContext<StandardUnitEditModel> context) {
		// Binding the call to the insert context type makes the returned list's element type match
		// this override's return type.
		return Task.FromResult(((BaseAutoActionHelper<StandardUnitWebEntityConfig, InsertModelActionContext<StandardUnitEditModel>>)AutoActionHelper).GetActions());
	}
}

public class StandardUnitInsertActionProvider : BaseStandardUnitInsertActionProvider { }
