/*
 * Produces per-row actions for the clinical report setting list through an injected list-item
 * helper that also takes the setting update model and list page type.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportSettingListItemActionProvider : ActionProvider<ListItemModelActionContext<ClinicalReportSettingListModel>>
    {
    /// <summary>
    /// Required, so it must be assigned when the provider is created.
    /// </summary>
    [Inject]
    public required AutoListItemActionHelper<ClinicalReportSettingWebEntityConfig, ClinicalReportSettingListModel, ClinicalReportSettingUpdateModel, AutoClinicalReportSettingListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is not passed to the helper, and its list is wrapped in a completed task.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<ClinicalReportSettingListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportSettingListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
