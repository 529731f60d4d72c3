/*
 * Passes the DefaultController and OnRefresh parameters from the markup into the allocation action
 * provider when the component first initializes.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.ActionProviders;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class
    PracticeControllerAllocationListActions : ListActions<PracticeControllerAllocationModel>
{
    [Parameter]
    public ControllerModel DefaultController { get; set; }
    [Parameter]
    public Func<Task> OnRefresh { get; set; }

    protected override void OnInitialized()
    {
        // The provider must be a PracticeControllerAllocationListActionProvider, since the as cast
        // yields null otherwise; values are copied once, so later parameter changes do not reach
        // it.
        base.OnInitialized();

        (ActionProvider as PracticeControllerAllocationListActionProvider).DefaultController = DefaultController;
        (ActionProvider as PracticeControllerAllocationListActionProvider).OnRefresh = OnRefresh;
    }
}
