/*
 * Renders a grid of clinical parameters: a header row labelling the Mean, Min and Max columns,
 * then one row per parameter. Each row shows an icon whose class and colour come from the
 * parameter, the name with its units, and the three statistics. The statistics are formatted to
 * the parameter's own precision. An empty list renders only the title and headers.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportParameters : ComponentBase
{
    [Parameter]
    [EditorRequired]
    public required List<ClinicalReportParameterData> Parameters { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "parameters");
        builder.AddAttribute(1, "b-93c65sjc2q");
        builder.AddMarkupContent(2, "<parameters-title b-93c65sjc2q><h2 b-93c65sjc2q>Parameters</h2></parameters-title>\r\n    ");
        builder.AddMarkupContent(3, "<span class=\"header\" b-93c65sjc2q>Mean</span>\r\n    ");
        builder.AddMarkupContent(4, "<span class=\"header\" b-93c65sjc2q>Min</span>\r\n    ");
        builder.AddMarkupContent(5, "<span class=\"header\" b-93c65sjc2q>Max</span>");
        // Each parameter emits its cells in a fixed order (label, mean, min, max) to line up with
        // the header spans above.
        foreach (ClinicalReportParameterData parameter in Parameters)
        {
            builder.OpenElement(6, "parameter");
            builder.AddAttribute(7, "b-93c65sjc2q");

            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "header");
            builder.AddAttribute(10, "b-93c65sjc2q");
            builder.OpenElement(11, "i");
            // The icon class is built by prefixing the parameter's DisplayClass, and its colour is
            // applied as an inline style.
            builder.AddAttribute(12, "class", "fa-regular fa-" + parameter.DisplayClass);
            builder.AddAttribute(13, "style", "color: " + parameter.DisplayColour);
            builder.AddAttribute(14, "b-93c65sjc2q");
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n                ");
            builder.AddContent(16, parameter.Name);
            builder.AddContent(17, " (");
            // Units are cast to `MarkupString`, so they render as HTML rather than escaped text.
            builder.AddContent(18, (MarkupString)parameter.Units);
            builder.AddMarkupContent(19, ")\r\n            ");
            builder.CloseElement();

            builder.AddMarkupContent(20, "\r\n            ");
            builder.OpenElement(21, "mean");
            builder.AddAttribute(22, "b-93c65sjc2q");
            // All three statistics use the same parameter precision, so the mean, min and max of
            // one row are shown with matching decimal places.
            builder.AddContent(23, PrecisionFormatter.Format(parameter.Mean, parameter.Precision));
            builder.CloseElement();

            builder.AddMarkupContent(24, "\r\n            ");
            builder.OpenElement(25, "min");
            builder.AddAttribute(26, "b-93c65sjc2q");
            builder.AddContent(27, PrecisionFormatter.Format(parameter.Min, parameter.Precision));
            builder.CloseElement();

            builder.AddMarkupContent(28, "\r\n            ");
            builder.OpenElement(29, "max");
            builder.AddAttribute(30, "b-93c65sjc2q");
            builder.AddContent(31, PrecisionFormatter.Format(parameter.Max, parameter.Precision));
            builder.CloseElement();

            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
