using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

/// <summary>
/// Provides <see cref="UIAction{TContext}"/> actions for <see cref="InsertModelActionContext{TModel}"/>
/// for <see cref="ControllerEditRetrieveModel"/>
/// </summary>
public class ControllerInsertActionProvider : BaseControllerInsertActionProvider
{
}
