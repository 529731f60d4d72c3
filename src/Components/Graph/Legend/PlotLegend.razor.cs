/*
 * Renders a list of legend items, each with a colored tag and a name, and reports clicks on an
 * item through LegendModelClicked. When ReadOnly is false it also renders an edit action after
 * each item and an Add button at the end. Both raise AddOrEditLegendModel, with the item when
 * editing or with null when adding. It keeps no state of its own; AlarmPlotLegend and
 * SeriesPlotLegend rebuild LegendModels on each render.
 */
using Breezer.Web.UI.Components.Canvas;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Legend
{
    [Authorize]
    public class PlotLegend : ComponentBase
    {
        [Parameter, EditorRequired] 
        public List<IPlotLegendModel> LegendModels { get; set; }

        [Parameter, EditorRequired]
        public EventCallback<IPlotLegendModel> LegendModelClicked { get; set; }

        [Parameter, EditorRequired]
        public bool ReadOnly { get; set; }

        [Parameter, EditorRequired]
        public bool Compact { get; set; }

        [Parameter]
        public EventCallback<IPlotLegendModel> AddOrEditLegendModel { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "plot-legend");
            builder.AddAttribute(1, "compact", Compact);
            // Each iteration reuses the same sequence numbers, which Blazor allows inside loops.
            // The foreach variable is fresh on each iteration, so each click lambda captures its
            // own model.
            foreach (var legendModel in LegendModels)
            {
                builder.OpenElement(3, "legend-item");
                builder.AddAttribute(4, "selected", legendModel.Selected);
                builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLegendModelClicked(legendModel)));
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "legend-item-color-tag");
                builder.AddAttribute(9, "style", "background-color: " + ColorExtensions.ToHexString(legendModel.Color));
                builder.CloseElement();
                builder.OpenElement(11, "span");
                builder.AddContent(13, legendModel.Name);
                builder.CloseElement();
                builder.CloseElement();

                if (!ReadOnly)
                {
                    builder.OpenElement(14, "action");
                    // The action element is a sibling of the legend-item element, not a child, so
                    // clicking the pen does not also raise LegendModelClicked. An EventCallback
                    // with no delegate completes without doing anything.
                    builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditLegendModel.InvokeAsync(legendModel)));
                    builder.AddMarkupContent(17, "<i class=\"fa-regular fa-pen\"></i>");
                    builder.CloseElement();
                }
            }

            if (!ReadOnly)
            {
                builder.OpenElement(18, "button");
                builder.AddAttribute(19, "class", "new-series-button");
                // Passing null tells the parent to create a new entry rather than edit an existing
                // one.
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditLegendModel.InvokeAsync(null)));
                builder.AddMarkupContent(22, "<i class=\"fa-regular fa-circle-plus\"></i> Add");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private async Task OnLegendModelClicked(IPlotLegendModel legendModel)
        {
            if (LegendModelClicked.HasDelegate)
            {
                await LegendModelClicked.InvokeAsync(legendModel);
            }
        }
    }
}
