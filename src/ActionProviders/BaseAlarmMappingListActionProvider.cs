/*
 * Builds the actions for the alarm mapping list context by delegating to an injected list helper
 * typed on the list model and auto list page, and wraps the helper's list in a completed task.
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
	public abstract class BaseAlarmMappingListActionProvider : ActionProvider<ListActionContext<AlarmMappingListModel>>
	{
		/// <summary>
		/// Required and init-only, so it is set once when the object is created and stays fixed;
		/// only this class and its subclasses can read it.
		/// </summary>
		[Inject]
		public required AutoListActionHelper<AlarmMappingWebEntityConfig, AlarmMappingListModel, AutoAlarmMappingListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListActionContext<AlarmMappingListModel>>>> GetActions(ListActionContext<AlarmMappingListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
}
