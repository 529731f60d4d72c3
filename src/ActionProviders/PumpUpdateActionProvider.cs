/*
 * Returns the actions for editing a pump, obtained from an injected update helper typed with the
 * pump config, edit-retrieve model and update model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Web.UI.AutoPages.ActionProviders;
using Breezer.Web.UI.AutoPages.ActionProviders.Helpers;
using Breezer.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.Shared.WebEntity.Config;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public abstract class BasePumpUpdateActionProvider : ActionProvider<UpdateModelActionContext<PumpEditRetrieveModel>>
{
    /// <summary>
    /// Required and init-only, so it must be set at construction; the protected getter keeps reads
    /// within subclasses.
    /// </summary>
    [Inject]
    public required AutoUpdateActionHelper<PumpWebEntityConfig, PumpEditRetrieveModel, PumpUpdateModel> AutoActionHelper { protected get; init; }

    /// <summary>
    /// The context is ignored and no awaiting occurs; the helper's list is passed back inside an
    /// already completed task.
    /// </summary>
    public override Task<List<UIAction<UpdateModelActionContext<PumpEditRetrieveModel>>>> GetActions(UpdateModelActionContext<PumpEditRetrieveModel> context)
    {
        var actions = this.AutoActionHelper.GetActions();

        return Task.FromResult(actions);
    }
}

public class PumpUpdateActionProvider : BasePumpUpdateActionProvider
{
}
