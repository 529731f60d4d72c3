/*
 * Holds two providers for the clinical report plot list, one for whole-list actions and one for
 * per-row actions. Each delegates to its own injected helper, typed on the plot config, list model
 * and auto list page, and returns the helper's list in a completed task. The row helper also needs
 * the plot update model. Both classes are abstract.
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
	public abstract class BaseClinicalReportPlotListActionProvider : ActionProvider<ListActionContext<ClinicalReportPlotListModel>>
	{
		[Inject]
		public required AutoListActionHelper<ClinicalReportPlotWebEntityConfig, ClinicalReportPlotListModel, AutoClinicalReportPlotListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListActionContext<ClinicalReportPlotListModel>>>> GetActions(ListActionContext<ClinicalReportPlotListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
	/// <summary>
	/// Same pattern as the provider above, but keyed on the list-item context.
	/// </summary>
	public abstract class BaseClinicalReportPlotListItemActionProvider : ActionProvider<ListItemModelActionContext<ClinicalReportPlotListModel>>
	{
		[Inject]
		public required AutoListItemActionHelper<ClinicalReportPlotWebEntityConfig, ClinicalReportPlotListModel, ClinicalReportPlotUpdateModel, AutoClinicalReportPlotListPage> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<ListItemModelActionContext<ClinicalReportPlotListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportPlotListModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}
}
