/*
 * Provides the actions for editing an existing clinical report parameter: an injected update
 * helper, typed on the edit-retrieve and update models, builds the list, and GetActions hands it
 * back as a completed task. The abstract base carries the logic, and the subclass at the end is
 * the creatable type.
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
	public abstract class BaseClinicalReportParameterUpdateActionProvider : ActionProvider<UpdateModelActionContext<ClinicalReportParameterEditRetrieveModel>>
	{
		[Inject]
		public required AutoUpdateActionHelper<ClinicalReportParameterWebEntityConfig, ClinicalReportParameterEditRetrieveModel, ClinicalReportParameterUpdateModel> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<UpdateModelActionContext<ClinicalReportParameterEditRetrieveModel>>>> GetActions(UpdateModelActionContext<ClinicalReportParameterEditRetrieveModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	/// <summary>
	/// Adds nothing to the base.
	/// </summary>
	public class ClinicalReportParameterUpdateActionProvider : BaseClinicalReportParameterUpdateActionProvider
	{
	}
}
