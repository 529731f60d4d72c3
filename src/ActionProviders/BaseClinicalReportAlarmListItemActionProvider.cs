/*
 * Produces per-row actions for the clinical report alarm list through an injected list-item helper
 * typed with the config, list model, update model and list page.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportAlarmListItemActionProvider : ActionProvider<ListItemModelActionContext<ClinicalReportAlarmListModel>>
    {
    /// <summary>
    /// Required and init-only, and subclasses read it through the protected getter.
    /// </summary>
    [Inject]
    public required AutoListItemActionHelper<ClinicalReportAlarmWebEntityConfig, ClinicalReportAlarmListModel, ClinicalReportAlarmUpdateModel, AutoClinicalReportAlarmListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The row context is never read, so actions come only from the helper.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<ClinicalReportAlarmListModel>>>> GetActions(ListItemModelActionContext<ClinicalReportAlarmListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
