/*
 * Provides the actions for updating a clinical report setting by forwarding to an injected update
 * helper typed on the edit-retrieve and update models; its list comes back inside an
 * already-completed task. The abstract base does the work, and the empty subclass at the end is
 * the concrete type.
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
	public abstract class BaseClinicalReportSettingUpdateActionProvider : ActionProvider<UpdateModelActionContext<ClinicalReportSettingEditRetrieveModel>>
	{
		[Inject]
		public required AutoUpdateActionHelper<ClinicalReportSettingWebEntityConfig, ClinicalReportSettingEditRetrieveModel, ClinicalReportSettingUpdateModel> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<UpdateModelActionContext<ClinicalReportSettingEditRetrieveModel>>>> GetActions(UpdateModelActionContext<ClinicalReportSettingEditRetrieveModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	public class ClinicalReportSettingUpdateActionProvider : BaseClinicalReportSettingUpdateActionProvider
	{
	}
}
