using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

/// <summary>
/// Provides <see cref="UIAction{TContext}"/> actions for <see cref="DisplayModelActionContext{TModel}"/>
/// for <see cref="ExceptionLogDisplayModel"/>
/// </summary>
public class ExceptionLogDisplayActionProvider : BaseExceptionLogDisplayActionProvider
{
}
