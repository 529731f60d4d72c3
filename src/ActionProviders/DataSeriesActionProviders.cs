/*
 * Supplies the action lists for data series list pages, list rows and the update form. Each
 * abstract provider gets an auto-action helper through property injection and returns that
 * helper's synchronous GetActions result wrapped in an already completed task. The empty concrete
 * subclasses let the list and update providers be used unchanged, while the abstract bases stay
 * open for overriding.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;
public abstract class BaseDataSeriesListActionProvider : ActionProvider<ListActionContext<DataSeriesListModel>> {
	/// <summary>
	/// Set once by the injector; the protected getter lets subclasses reach the helper while
	/// outside callers cannot.
	/// </summary>
	[Inject]
	public required AutoListActionHelper<DataSeriesWebEntityConfig, DataSeriesListModel, AutoDataSeriesListPage> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<ListActionContext<DataSeriesListModel>>>> GetActions(ListActionContext<DataSeriesListModel> context) {
		// The cast binds the call to the base helper type keyed by this list context, so the
		// returned list's element type matches this override's return type; Task.FromResult wraps
		// it without awaiting.
		return Task.FromResult(((BaseAutoActionHelper<DataSeriesWebEntityConfig, ListActionContext<DataSeriesListModel>>)AutoActionHelper).GetActions());
	}
}

public class DataSeriesListActionProvider : BaseDataSeriesListActionProvider { }
public abstract class BaseDataSeriesListItemActionProvider : ActionProvider<ListItemModelActionContext<DataSeriesListModel>> {
	[Inject]
	public required AutoListItemActionHelper<DataSeriesWebEntityConfig, DataSeriesListModel, DataSeriesUpdateModel, AutoDataSeriesListPage> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<ListItemModelActionContext<DataSeriesListModel>>>> GetActions(ListItemModelActionContext<DataSeriesListModel> context) {
		return Task.FromResult(((BaseAutoActionHelper<DataSeriesWebEntityConfig, ListItemModelActionContext<DataSeriesListModel>>)AutoActionHelper).GetActions());
	}
}

public abstract class BaseDataSeriesUpdateActionProvider : ActionProvider<UpdateModelActionContext<DataSeriesEditRetrieveModel>> {
	[Inject]
	public required AutoUpdateActionHelper<DataSeriesWebEntityConfig, DataSeriesEditRetrieveModel, DataSeriesUpdateModel> AutoActionHelper { protected get; init; }

	public override Task<List<UIAction<UpdateModelActionContext<DataSeriesEditRetrieveModel>>>> GetActions(UpdateModelActionContext<DataSeriesEditRetrieveModel> context) {
		return Task.FromResult(((BaseAutoActionHelper<DataSeriesWebEntityConfig, UpdateModelActionContext<DataSeriesEditRetrieveModel>>)AutoActionHelper).GetActions());
	}
}

public class DataSeriesUpdateActionProvider : BaseDataSeriesUpdateActionProvider { }
