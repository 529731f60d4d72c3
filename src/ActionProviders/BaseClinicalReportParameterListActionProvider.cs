/*
 * Holds two providers for the clinical report parameter list: one for actions on the list as a
 * whole and one for actions on each row. Each forwards to its own injected helper and returns that
 * helper's list in a completed task. The row helper also takes the update model type. Both classes
 * are abstract, so a subclass is needed to create either one.
 */
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
	public abstract class BaseClinicalReportParameterListActionProvider : ActionProvider<ListActionContext<ClinicalReportParameterListModel>>
	{
		[Inject]
		public required AutoListActionHelper<ClinicalReportParameterWebEntityConfig, ClinicalReportParameterListModel, AutoClinicalReportParameterListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListActionContext<ClinicalReportParameterListModel>>>> GetActions(ListActionContext<ClinicalReportParameterListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
	/// <summary>
	/// Row-level counterpart of the provider above, keyed on the list-item context rather than the
	/// list context.
	/// </summary>
	public abstract class BaseClinicalReportParameterListItemActionProvider : ActionProvider<ListItemModelActionContext<ClinicalReportParameterListModel>>
	{
		[Inject]
		public required AutoListItemActionHelper<ClinicalReportParameterWebEntityConfig, ClinicalReportParameterListModel, ClinicalReportParameterUpdateModel, AutoClinicalReportParameterListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListItemModelActionContext<ClinicalReportParameterListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportParameterListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
}
