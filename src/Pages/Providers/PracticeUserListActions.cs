/*
 * Hands the DefaultPracticeId parameter to the practice user action provider once, at
 * initialization; the direct cast throws if the provider is another type.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.ActionProviders;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Pages.Providers;

public class PracticeUserListActions : ListActions<PracticeUserModel>
{
    [Parameter]
    public Guid? DefaultPracticeId { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        ((PracticeUserListActionProvider)ActionProvider).DefaultPracticeId = DefaultPracticeId;
    }
}
