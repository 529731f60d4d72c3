/*
 * An action bar for the controller display page that passes its OnRefresh callback parameter on to
 * the controller action provider.
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.UI.ActionProviders;
using Breezer.Web.UI.AutoPages.DisplayPage;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Providers.Controller;

public class ControllerDisplayActions : DisplayActions<ControllerModel>
{
    [Parameter]
    public Func<Task>? OnRefresh { get; set; }

    protected override void OnInitialized()
    {
        // The handoff runs after base initialization. The cast below assumes ActionProvider is a
        // ControllerDisplayActionProvider, and it throws otherwise.
        base.OnInitialized();

        (ActionProvider as ControllerDisplayActionProvider)!.OnRefresh = OnRefresh;
    }
}
