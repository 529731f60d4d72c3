/*
 * Supplies the actions for the setting mapping display context by asking an injected display
 * helper, typed on the config, display model and auto display page, and returns its list in a
 * completed task.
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
	public abstract class BaseSettingMappingDisplayActionProvider : ActionProvider<DisplayModelActionContext<SettingMappingDisplayModel>>
	{
		[Inject]
		public required AutoDisplayActionHelper<SettingMappingWebEntityConfig, SettingMappingDisplayModel, AutoSettingMappingDisplayPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<DisplayModelActionContext<SettingMappingDisplayModel>>>> GetActions(DisplayModelActionContext<SettingMappingDisplayModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	/// <summary>
	/// Concrete, creatable form of the abstract base; it inherits the base's actions unchanged.
	/// </summary>
	public class SettingMappingDisplayActionProvider : BaseSettingMappingDisplayActionProvider
	{
	}
}
