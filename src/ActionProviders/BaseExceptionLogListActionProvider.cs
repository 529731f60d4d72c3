/*
 * Produces list-page actions for exception logs by delegating to an injected list helper;
 * ExceptionLogListActionProvider adds nothing on top.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseExceptionLogListActionProvider : ActionProvider<ListActionContext<ExceptionLogListModel>>
    {
    /// <summary>
    /// Required and init-only, and readable only within this class hierarchy.
    /// </summary>
    [Inject]
    public required AutoListActionHelper<ExceptionLogWebEntityConfig, ExceptionLogListModel, AutoExceptionLogListPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is not read, and the helper's list is wrapped in a completed task.
    /// </summary>
    public override Task<List<UIAction<ListActionContext<ExceptionLogListModel>>>> GetActions(ListActionContext<ExceptionLogListModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
