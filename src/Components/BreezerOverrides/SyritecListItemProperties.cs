/*
 * Renders one list item's properties as item-property-container elements. Each container holds a
 * ListItemProperty component for that property and the item, and gets a label prefix in table
 * view. Properties come from the injected provider in its order. Any property marked
 * PracticeUserHiddenAttribute is left out once the loaded user context has a practice user.
 * OnParametersSetAsync loads that context after the base parameters are set, and BuildRenderTree
 * reads it on every render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.AutoPages.ListPage.Services;
using Breezer.Web.UI.Components.Forms.Config;

namespace SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;

[Authorize]
public class SyritecListItemProperties<TListModel> : ListItemProperties<TListModel>
{

    [Inject]
    private UserContextModelProvider _userContextModelProvider { get; set; } = null!;

    [Inject]
    private PropertyComponentMetadataProvider _propertyComponentMetadataProvider { get; set; } = null!;

    [Inject]
    private IListItemPropertyProvider<TListModel> _listItemPropertyProvider { get; set; } = null!;

    protected DataViewerUserContextModel _userContext = null!;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        foreach (var item in _listItemPropertyProvider.ListItemProperties())
        {
            // A property is skipped only when both conditions hold: it carries the hidden
            // attribute and a practice user is set. While _userContext is still null, the
            // null-conditional yields null, so every property renders.
            if (!(Attribute.IsDefined(item, typeof(DataViewer.Web.Shared.Models.PracticeUserHiddenAttribute))
            && _userContext?.PracticeUser != null))
            {
                var propertyMetadata = _propertyComponentMetadataProvider.GetPropertyComponentMetadata(item);

                __builder.OpenElement(0, "item-property-container");
                __builder.AddAttribute(1, "property", global::Breezer.Utilities.StringConventionExtensions.cssformat(item.Name));

                // Only table view gets the "Label:" prefix, with the metadata label and the colon
                // added as two separate content frames.
                if (base.ViewType == ListItemMode.Table)
                {
                    __builder.OpenElement(2, "label");
                    __builder.AddContent(3, propertyMetadata.Label);
                    __builder.AddContent(4, ":");
                    __builder.CloseElement();
                }

                __builder.OpenComponent<global::Breezer.Web.UI.AutoPages.ListPage.ListItemProperty<TListModel>>(5);
                __builder.AddAttribute(6, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Reflection.PropertyInfo>(item));
                __builder.AddAttribute(7, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<TListModel>(base.Item));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        _userContext = await _userContextModelProvider.GetAsync();
    }
}
