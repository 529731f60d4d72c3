/*
 * Provides the actions for inserting a clinical report parameter: an injected insert helper, typed
 * on the edit-retrieve and update models, builds the list, and GetActions returns it as a
 * completed task. The base is abstract, so only the subclass at the end can be instantiated.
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
	public abstract class BaseClinicalReportParameterInsertActionProvider : ActionProvider<InsertModelActionContext<ClinicalReportParameterEditRetrieveModel>>
	{
		[Inject]
		public required AutoInsertActionHelper<ClinicalReportParameterWebEntityConfig, ClinicalReportParameterEditRetrieveModel, ClinicalReportParameterUpdateModel> AutoActionHelper { protected get; init; }

		public override Task<List<UIAction<InsertModelActionContext<ClinicalReportParameterEditRetrieveModel>>>> GetActions(InsertModelActionContext<ClinicalReportParameterEditRetrieveModel> context)
		{
			return Task.FromResult(AutoActionHelper.GetActions());
		}
	}

	/// <summary>
	/// Inherits all behaviour from the base unchanged.
	/// </summary>
	public class ClinicalReportParameterInsertActionProvider : BaseClinicalReportParameterInsertActionProvider
	{
	}
}
