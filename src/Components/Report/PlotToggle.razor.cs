/*
 * Renders a toggle switch and a label for one clinical report plot, passing Selected down and
 * forwarding changes to the parent through SelectedChanged. Primary plots are marked disabled on
 * both the wrapper and the toggle.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Report
{
    [Authorize]
    public class PlotToggle : ComponentBase
    {
        [Parameter][EditorRequired] public ClinicalReportPlotData Plot { get; set; }
        [Parameter] public bool Selected { get; set; }
        [Parameter] public EventCallback<bool> SelectedChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "plot-toggle");
            builder.AddAttribute(2, "disabled", Plot.IsPrimary);

            builder.OpenComponent<EditorForBool>(3);
            builder.AddAttribute(4, "Disabled", Plot.IsPrimary);
            // The plot name is both the toggle Id and the label's for target, so clicking the name
            // flips the toggle; two plots with the same name would share an id.
            builder.AddAttribute(5, "Id", Plot.Plot.Name);
            builder.AddAttribute(6, "Value", Selected);
            // The new value passes straight through and no local state is kept, so the toggle
            // shows a change only once the parent rebinds Selected.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, SelectedChanged));
            builder.AddAttribute(8, "DisplayType", BoolFieldDisplayType.Toggle);
            builder.CloseComponent();

            builder.OpenElement(9, "label");
            builder.AddAttribute(10, "for", Plot.Plot.Name);
            builder.AddContent(11, Plot.Plot.Name);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
