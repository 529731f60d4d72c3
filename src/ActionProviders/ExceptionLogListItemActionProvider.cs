using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

/// <summary>
/// Provides <see cref="UIAction{TContext}"/> actions for <see cref="ListItemModelActionContext{TModel}"/>
/// for <see cref="ExceptionLogListModel"/>
/// </summary>
public class ExceptionLogListItemActionProvider : BaseExceptionLogListItemActionProvider
{
}
