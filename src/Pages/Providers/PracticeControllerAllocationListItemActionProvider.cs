/*
 * Gives every allocation row an empty action list, so no per-row buttons appear.
 */
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeControllerAllocationListItemActionProvider :
    ActionProvider<ListItemModelActionContext<PracticeControllerAllocationModel>>
{
    public override Task<List<UIAction<ListItemModelActionContext<PracticeControllerAllocationModel>>>>
        GetActions(ListItemModelActionContext<PracticeControllerAllocationModel> context)
    {
        return Task.FromResult(new List<UIAction<ListItemModelActionContext<PracticeControllerAllocationModel>>>());
    }
}
