/*
 * Gives the per-row actions of the alarm mapping list by delegating to an injected list-item
 * helper, which, unlike the list helper, also takes the update model type. The helper's list is
 * returned inside a completed task.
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
	public abstract class BaseAlarmMappingListItemActionProvider : ActionProvider<ListItemModelActionContext<AlarmMappingListModel>>
	{
		/// <summary>
		/// Must be set when the object is created and cannot change afterwards.
		/// </summary>
		[Inject]
		public required AutoListItemActionHelper<AlarmMappingWebEntityConfig, AlarmMappingListModel, AlarmMappingUpdateModel, AutoAlarmMappingListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListItemModelActionContext<AlarmMappingListModel>>>> GetActions(ListItemModelActionContext<AlarmMappingListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
}
