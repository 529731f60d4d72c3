/*
 * Produces insert-page actions for clinical report alarms by delegating to an injected insert
 * helper typed with their config, edit-retrieve model and update model.
 */
using Breezer.Web.Shared.WebEntity.Config;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportAlarmInsertActionProvider : ActionProvider<InsertModelActionContext<ClinicalReportAlarmEditRetrieveModel>>
    {
    /// <summary>
    /// Required and init-only, so it must be set when the provider is created; its getter is
    /// protected.
    /// </summary>
    [Inject]
    public required AutoInsertActionHelper<ClinicalReportAlarmWebEntityConfig, ClinicalReportAlarmEditRetrieveModel, ClinicalReportAlarmUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored, and the helper's list is returned as an already completed task.
    /// </summary>
    public override Task<List<UIAction<InsertModelActionContext<ClinicalReportAlarmEditRetrieveModel>>>> GetActions(InsertModelActionContext<ClinicalReportAlarmEditRetrieveModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
