/*
 * Renders the list page title, taken from the base class's title value, as an h1 heading, or as an
 * h3 when LargeTitle is set to false.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;

namespace SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
[Authorize]
public class SyritecListPageTitle<TListModel> : ListPageTitle<TListModel> where TListModel : IEntityListModel
{
    [Parameter]
    public bool LargeTitle { get; set; } = true;
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (LargeTitle)
        {
            // Each branch uses its own sequence numbers, so the render diff treats the h1 and h3
            // as different frames.
            __builder.OpenElement(0, "h1");
            __builder.AddContent(1, title);
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(2, "h3");
            __builder.AddContent(3, title);
            __builder.CloseElement();
        }
    }
}
