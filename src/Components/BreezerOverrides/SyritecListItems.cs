/*
 * Extends the base list items component to load the current user context after parameters are set,
 * then requests a re-render so the output can reflect that context.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Reflection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.AutoPages.ListPage.Services;

namespace SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
[Authorize]
public class SyritecListItems<TListModel> : ListItems<TListModel> where TListModel : IEntityListModel
{
    [Inject]
    private UserContextModelProvider _userContextProvider { get; set; } = null!;

    protected DataViewerUserContextModel _userContext = null!;

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        _userContext = await _userContextProvider.GetAsync();
        this.StateHasChanged();
    }

    /// <summary>
    /// Without a practice user this returns the provider's total count. Otherwise it counts only
    /// properties lacking PracticeUserHiddenAttribute, so 6 properties with 2 marked give 4.
    /// </summary>
    private int GetPropertyCount()
    {
        return _userContext?.PracticeUser == null
            ? ListItemPropertyProvider.ListItemPropertyCount
            : ListItemPropertyProvider.ListItemProperties().Where(o =>
                 !Attribute.IsDefined(o, typeof(DataViewer.Web.Shared.Models.PracticeUserHiddenAttribute))).Count();
    }
}
