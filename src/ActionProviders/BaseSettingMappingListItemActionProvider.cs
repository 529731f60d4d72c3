/*
 * Gives the per-row actions of the setting mapping list by delegating to an injected list-item
 * helper, which also takes the update model type, and returns the helper's list in a completed
 * task.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
	public abstract class BaseSettingMappingListItemActionProvider : ActionProvider<ListItemModelActionContext<SettingMappingListModel>>
	{
		/// <summary>
		/// Must be supplied at creation and cannot change afterwards.
		/// </summary>
		[Inject]
		public required AutoListItemActionHelper<SettingMappingWebEntityConfig, SettingMappingListModel, SettingMappingUpdateModel, AutoSettingMappingListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListItemModelActionContext<SettingMappingListModel>>>> GetActions(ListItemModelActionContext<SettingMappingListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
}
