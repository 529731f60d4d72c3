/*
 * Provides a popup plot picker. A Select Plots trigger opens a bottom-left popup listing every
 * plot in Plots, each with a check indicator marked selected when VisiblePlots contains it. A
 * final Alarms entry takes its mark from AlarmSelected. Clicking an entry only calls PlotSelected
 * or ToggleAlarmPlot; the marks change only when the parent supplies updated VisiblePlots or
 * AlarmSelected values.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Breezer.Web.UI.Popup;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Plots;

[Authorize]
public class DropdownPlotSelect : ComponentBase
{
    private const string CssScope = "b-mkrz8h69kr";

    /// <summary>
    /// Selection is tested with HashSet.Contains, so it depends on DataPlotModel's equality.
    /// Instances in Plots must be equal to those in this set to show as selected.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public HashSet<DataPlotModel> VisiblePlots { get; set; }

    [Parameter]
    [EditorRequired]
    public IEnumerable<DataPlotModel> Plots { get; set; }

    /// <summary>
    /// Invoked with the clicked plot; this component does not add it to or remove it from
    /// VisiblePlots.
    /// </summary>
    [Parameter]
    [EditorRequired]
    public Func<DataPlotModel, Task> PlotSelected { get; set; }

    [Parameter]
    [EditorRequired]
    public bool AlarmSelected { get; set; }

    [Parameter]
    [EditorRequired]
    public Func<Task> ToggleAlarmPlot { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "plot-dropdown");
        builder.AddAttribute(1, CssScope);
        builder.OpenComponent<PopupControl>(2);
        builder.AddAttribute(3, "Position", (PopupPosition?)PopupPosition.BottomLeft);
        // The isOpen argument is not used, so the trigger looks the same whether the popup is open
        // or closed.
        builder.AddAttribute(4, "Trigger", (RenderFragment<bool>)(isOpen => triggerBuilder =>
        {
            triggerBuilder.OpenElement(5, "add-plots-button");
            triggerBuilder.AddAttribute(6, "class", "popup-trigger");
            triggerBuilder.AddAttribute(7, CssScope);
            triggerBuilder.OpenElement(8, "i");
            triggerBuilder.AddAttribute(9, "class", SyritecIconConstants.Add);
            triggerBuilder.AddAttribute(10, CssScope);
            triggerBuilder.CloseElement();
            triggerBuilder.AddMarkupContent(11, " Select Plots\r\n\t\t\t");
            triggerBuilder.CloseElement();
        }));
        // The popup argument is not used, so nothing in this content closes the popup itself.
        builder.AddAttribute(12, "Content", (RenderFragment<PopupControl>)(popup => contentBuilder =>
        {
            contentBuilder.OpenElement(13, "div");
            contentBuilder.AddAttribute(14, "class", "plot-select-dropdown");
            contentBuilder.AddAttribute(15, CssScope);

            // Entries follow the enumeration order of Plots. Plots must not be null, since it is
            // enumerated on every render of the content.
            foreach (DataPlotModel plot in Plots)
            {
                contentBuilder.OpenElement(16, "plot-select-dropdown-item");
                // The handler returns the Task from PlotSelected, so the event is awaited before
                // this component re-renders.
                contentBuilder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => PlotSelected(plot)));
                contentBuilder.AddAttribute(18, CssScope);
                contentBuilder.OpenElement(19, "plot-select-indicator");
                // Each render re-checks membership, so the marks follow whatever VisiblePlots
                // holds at that moment.
                contentBuilder.AddAttribute(20, "class", VisiblePlots.Contains(plot) ? "selected" : "unselected");
                contentBuilder.AddAttribute(21, CssScope);
                contentBuilder.AddMarkupContent(22, "<i class=\"fa-solid fa-check\" b-mkrz8h69kr></i>");
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(23, "\r\n\t\t\t\t\t\t");
                contentBuilder.OpenElement(24, "p");
                contentBuilder.AddAttribute(25, CssScope);
                contentBuilder.AddContent(26, plot.Name);
                contentBuilder.CloseElement();
                contentBuilder.CloseElement();
            }

            // The Alarms entry is always rendered last, even when Plots is empty.
            contentBuilder.OpenElement(27, "plot-select-dropdown-item");
            contentBuilder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleAlarmPlot()));
            contentBuilder.AddAttribute(29, CssScope);
            contentBuilder.OpenElement(30, "plot-select-indicator");
            contentBuilder.AddAttribute(31, "class", AlarmSelected ? "selected" : "unselected");
            contentBuilder.AddAttribute(32, CssScope);
            contentBuilder.AddMarkupContent(33, "<i class=\"fa-solid fa-check\" b-mkrz8h69kr></i>");
            contentBuilder.CloseElement();
            contentBuilder.AddMarkupContent(34, "\r\n\t\t\t\t\t");
            contentBuilder.AddMarkupContent(35, "<p b-mkrz8h69kr>Alarms</p>");
            contentBuilder.CloseElement();

            contentBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
