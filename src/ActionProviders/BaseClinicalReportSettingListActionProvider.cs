/*
 * Produces list-page actions for clinical report settings through an injected list helper typed
 * with the setting config, list model and auto list page.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportSettingListActionProvider : ActionProvider<ListActionContext<ClinicalReportSettingListModel>>
    {
    /// <summary>
    /// Required and init-only, with a protected getter.
    /// </summary>
    [Inject]
    public required AutoListActionHelper<ClinicalReportSettingWebEntityConfig, ClinicalReportSettingListModel, AutoClinicalReportSettingListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// Returns the helper's actions unchanged in a completed task, and the context plays no part.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<ClinicalReportSettingListModel>>>> GetActions(ListActionContext<ClinicalReportSettingListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
