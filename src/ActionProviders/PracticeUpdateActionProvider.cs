/*
 * Adjusts the actions on the practice update page by passing all base actions through except
 * Delete, which is removed for users lacking the practice delete permission.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;

public class PracticeUpdateActionProvider : BasePracticeUpdateActionProvider
{

    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

    /// <inheritdoc />
    public override async Task<List<UIAction<UpdateModelActionContext<PracticeEditRetrieveModel>>>> GetActions(UpdateModelActionContext<PracticeEditRetrieveModel> context)
    {

        var userContext =  await _userContextProvider.GetAsync();


        // Unlike the list providers, no action is added or replaced here; for a user with the
        // permission, the base list is returned as is.
        var actions = await base.GetActions(context);

        if (!userContext.Permissions.CanDeletePractices)
            actions = actions.Where(o => o.Name != "Delete").ToList();

        return actions;
    }

}
