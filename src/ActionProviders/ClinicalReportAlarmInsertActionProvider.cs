using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

/// <summary>
/// Provides <see cref="UIAction{TContext}"/> actions for <see cref="InsertModelActionContext{TModel}"/>
/// for <see cref="ClinicalReportAlarmEditRetrieveModel"/>
/// </summary>
public class ClinicalReportAlarmInsertActionProvider : BaseClinicalReportAlarmInsertActionProvider
{
}
