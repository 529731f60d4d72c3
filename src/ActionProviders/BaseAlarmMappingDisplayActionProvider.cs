/*
 * Supplies the actions for the alarm mapping display context by asking an injected display helper
 * for them and returning its list in an already-completed task. The abstract base holds this
 * logic, and the subclass at the end makes it creatable.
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
	public abstract class BaseAlarmMappingDisplayActionProvider : ActionProvider<DisplayModelActionContext<AlarmMappingDisplayModel>>
	{
		[Inject]
		public required AutoDisplayActionHelper<AlarmMappingWebEntityConfig, AlarmMappingDisplayModel, AutoAlarmMappingDisplayPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<DisplayModelActionContext<AlarmMappingDisplayModel>>>> GetActions(DisplayModelActionContext<AlarmMappingDisplayModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	/// <summary>
	/// Adds nothing, so its actions are exactly the base's.
	/// </summary>
	public class AlarmMappingDisplayActionProvider : BaseAlarmMappingDisplayActionProvider
	{
	}
}
