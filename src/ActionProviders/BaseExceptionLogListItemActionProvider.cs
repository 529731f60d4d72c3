/*
 * Produces per-row actions for the exception log list through an injected list-item helper, and
 * ExceptionLogListItemActionProvider inherits this unchanged.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseExceptionLogListItemActionProvider : ActionProvider<ListItemModelActionContext<ExceptionLogListModel>>
    {
    /// <summary>
    /// Unlike the other list-item helpers here, this one takes no update model type.
    /// </summary>
    [Inject]
    public required AutoListItemActionHelper<ExceptionLogWebEntityConfig, ExceptionLogListModel, AutoExceptionLogListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The row context is ignored, and the helper's list is returned as a completed task.
    /// </summary>
    public override Task<List<UIAction<ListItemModelActionContext<ExceptionLogListModel>>>> GetActions(ListItemModelActionContext<ExceptionLogListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
