/*
 * Renders the header row for a list grid: a list-items-grid-header element holding one
 * ListItemsGridHeaderProperty component per shown property, followed by a fixed actions-header
 * element. Properties marked PracticeUserHiddenAttribute are dropped when the user context, loaded
 * in OnParametersSetAsync, has a practice user. The header columns therefore follow the same rule
 * as SyritecListItemProperties uses for item rows.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.AutoPages.ListPage.Services;

namespace SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
[Authorize]
public class SyritecListItemsGridHeader<TListModel> : ListItemsGridHeader<TListModel>
{

    [Inject]
    private UserContextModelProvider _userContextProvider { get; set; } = null!;

    [Inject]
    private IListItemPropertyProvider<TListModel> _listItemPropertyProvider { get; set; } = null!;

    protected DataViewerUserContextModel _userContext = null!;
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "list-items-grid-header");
        foreach (var item in _listItemPropertyProvider.ListItemProperties())
        {
            // A column is hidden only when both the attribute and a practice user are present; a
            // null context shows every column.
            if (!(Attribute.IsDefined(item, typeof(DataViewer.Web.Shared.Models.PracticeUserHiddenAttribute))
            && _userContext?.PracticeUser != null))
            {
                __builder.OpenComponent<global::Breezer.Web.UI.AutoPages.ListPage.ListItemsGridHeaderProperty<TListModel>>(1);
                __builder.AddAttribute(2, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Reflection.PropertyInfo>(item));
                __builder.CloseComponent();
            }
        }
        // The actions header is added after the loop, so it is always the last child of the header
        // element.
        __builder.AddMarkupContent(3, "<actions-header></actions-header>");
        __builder.CloseElement();
    }
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        _userContext = await _userContextProvider.GetAsync();
    }
}
