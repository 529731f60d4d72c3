/*
 * Supplies actions for the controller update form. It returns the base provider's actions with
 * every action named "Delete" removed, so the form offers no delete whatever the user's
 * permissions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class ControllerUpdateActionProvider : BaseControllerUpdateActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    public override async Task<List<UIAction<UpdateModelActionContext<ControllerEditRetrieveModel>>>> GetActions(UpdateModelActionContext<ControllerEditRetrieveModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();
        // This filter runs on every call, so a "Delete" action from the base provider never
        // reaches the form.
        var actions = (await base.GetActions(context)).Where(o => o.Name != "Delete")
            .ToList();

        if (! userContext.Permissions.CanDeleteControllers)
        {
            actions = actions.Where(o => o.Name != "Delete")
                .ToList();
        }

        return actions;
    }
}
