/*
 * Produces list-page actions for clinical report alarms through an injected list helper that also
 * receives the auto list page type.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportAlarmListActionProvider : ActionProvider<ListActionContext<ClinicalReportAlarmListModel>>
    {
    /// <summary>
    /// Must be supplied at construction because it is required, and only this class hierarchy can
    /// read it.
    /// </summary>
    [Inject]
    public required AutoListActionHelper<ClinicalReportAlarmWebEntityConfig, ClinicalReportAlarmListModel, AutoClinicalReportAlarmListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is not consulted, and Task.FromResult wraps the helper's list.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<ClinicalReportAlarmListModel>>>> GetActions(ListActionContext<ClinicalReportAlarmListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
