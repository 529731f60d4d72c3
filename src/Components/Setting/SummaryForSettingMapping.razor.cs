/*
 * Renders a setting mapping summary as its DisplayName in a span inside a summary-for element, the
 * same wrapper the list rows use for their cells.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Setting;

[Authorize]
public class SummaryForSettingMapping : SummaryFor<SettingMappingSummaryModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "summary-for");
        builder.OpenElement(1, "span");
        builder.AddContent(2, Value.DisplayName);
        builder.CloseElement();
        builder.CloseElement();
    }
}
