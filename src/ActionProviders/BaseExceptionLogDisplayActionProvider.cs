/*
 * Produces display-page actions for exception logs through an injected display helper; the
 * concrete ExceptionLogDisplayActionProvider inherits this unchanged.
 */
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.Shared.WebEntity.Config;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.DependencyInjection;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BaseExceptionLogDisplayActionProvider : ActionProvider<DisplayModelActionContext<ExceptionLogDisplayModel>>
    {
    /// <summary>
    /// Required and init-only, and typed with the exception log config, display model and display
    /// page.
    /// </summary>
    [Inject]
    public required AutoDisplayActionHelper<ExceptionLogWebEntityConfig, ExceptionLogDisplayModel, AutoExceptionLogDisplayPage> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is unused, so results come straight from the helper.
    /// </summary>
    public override Task<List<UIAction<DisplayModelActionContext<ExceptionLogDisplayModel>>>> GetActions(DisplayModelActionContext<ExceptionLogDisplayModel> context)
        => Task.FromResult(AutoActionHelper.GetActions());
    }
