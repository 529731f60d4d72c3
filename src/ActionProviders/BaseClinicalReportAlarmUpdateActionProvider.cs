/*
 * Produces edit-page actions for clinical report alarms by delegating to an injected update helper
 * typed with the config, edit-retrieve model and update model.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseClinicalReportAlarmUpdateActionProvider : ActionProvider<UpdateModelActionContext<ClinicalReportAlarmEditRetrieveModel>>
    {
    /// <summary>
    /// Required and init-only, so it stays fixed once the provider is built.
    /// </summary>
    [Inject]
    public required AutoUpdateActionHelper<ClinicalReportAlarmWebEntityConfig, ClinicalReportAlarmEditRetrieveModel, ClinicalReportAlarmUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, and the helper's list is returned as a completed task.
    /// </summary>
    public override Task<List<UIAction<UpdateModelActionContext<ClinicalReportAlarmEditRetrieveModel>>>> GetActions(UpdateModelActionContext<ClinicalReportAlarmEditRetrieveModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
