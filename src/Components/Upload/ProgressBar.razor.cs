/*
 * Draws a two-segment bar whose success and error widths are each that count as a percentage of
 * TotalCount, so 3 successes and 1 error out of 8 give widths of 37.5% and 12.5%.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Upload;

[Authorize]
public class ProgressBar : ComponentBase
{
    [Parameter, EditorRequired] public int SuccessCount { get; set; }
    [Parameter, EditorRequired] public int ErrorCount { get; set; }
    [Parameter, EditorRequired] public int TotalCount { get; set; }
    [Parameter] public bool UseAsBackground { get; set; }

    /// <summary>
    /// The float multiply happens before dividing, so integer counts are not truncated, and
    /// Invariant formatting writes a period as the decimal separator in every culture.
    /// </summary>
    private string SuccessStyle => FormattableString.Invariant($"width: {100.0f * SuccessCount / TotalCount}%");
    private string ErrorStyle => FormattableString.Invariant($"width: {100.0f * ErrorCount / TotalCount}%");

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "progress-bar");
        // UseAsBackground is written as the background attribute on the custom progress-bar
        // element for styling.
        builder.AddAttribute(1, "background", UseAsBackground);
        builder.AddAttribute(2, "b-wpehsy9vg5");
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "success");
        builder.AddAttribute(5, "style", SuccessStyle);
        builder.AddAttribute(6, "b-wpehsy9vg5");
        builder.CloseElement();
        builder.AddMarkupContent(7, "\r\n    ");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "error");
        builder.AddAttribute(10, "style", ErrorStyle);
        builder.AddAttribute(11, "b-wpehsy9vg5");
        builder.CloseElement();
        builder.CloseElement();
    }
}
