/*
 * Provides the actions for inserting a clinical report setting: an injected insert helper, typed
 * on the setting edit-retrieve and update models, builds the list, and GetActions returns it in a
 * completed task. The subclass at the end adds nothing and exists so that the abstract base can be
 * instantiated.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
	public abstract class BaseClinicalReportSettingInsertActionProvider : ActionProvider<InsertModelActionContext<ClinicalReportSettingEditRetrieveModel>>
	{
		[Inject]
		public required AutoInsertActionHelper<ClinicalReportSettingWebEntityConfig, ClinicalReportSettingEditRetrieveModel, ClinicalReportSettingUpdateModel> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<InsertModelActionContext<ClinicalReportSettingEditRetrieveModel>>>> GetActions(InsertModelActionContext<ClinicalReportSettingEditRetrieveModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	public class ClinicalReportSettingInsertActionProvider : BaseClinicalReportSettingInsertActionProvider
	{
	}
}
