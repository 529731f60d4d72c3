/*
 * Renders the graph's navigation controls: a start date-time picker, a trend interval selector, a
 * reset button, caller content, and back and forward buttons. Each control computes a new range
 * from the cascaded data source's current range and the active interval, then passes it to
 * SetDateRange. The first range seen after the source reports Initialised becomes the reset
 * target. The interval length comes from the selected TrendInterval, or from the width of the
 * current range when no interval is selected.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Components.Graph
{
    [Authorize]
    public class GraphActions : ComponentBase
    {
        [CascadingParameter]
        public GraphDataSource DataSource { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// This is not a [Parameter]. It is set only by the selector and cleared by ResetDateRange,
        /// and null means the current range width is kept.
        /// </summary>
        public TrendIntervalEnum? TrendInterval { get; set; }

        /// <summary>
        /// Stays null until the first PropertyChanged after initialization, so a reset before then
        /// leaves the range alone.
        /// </summary>
        private DateRange? initialDateRange;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "graph-actions-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "interval-select");

            builder.OpenComponent<FormField>(5);
            builder.AddAttribute(6, "FieldType", "date-time");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<EditorForDate>(8);
                // The picker edits only the start. DatePickerChanged derives the end from the
                // interval.
                fieldBuilder.AddAttribute(9, "Value", DataSource.DateRange.Start);
                fieldBuilder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, DatePickerChanged));
                fieldBuilder.AddAttribute(11, "WithTime", true);
                fieldBuilder.AddAttribute(12, "WithDate", true);
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(13, "\r\n\r\n        ");

            builder.OpenComponent<FormField>(14);
            builder.AddAttribute(15, "FieldType", "trend-interval");
            builder.AddAttribute(16, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<EditorForEnum<TrendIntervalEnum?>>(17);
                fieldBuilder.AddAttribute(18, "Value", TrendInterval);
                fieldBuilder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<TrendIntervalEnum?>(this, SelectedTrendIntervalChanged));
                fieldBuilder.AddAttribute(20, "DisplayType", EnumFieldDisplayType.Buttons);
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(21, "\r\n\r\n        ");

            builder.OpenComponent<ActionButton>(22);
            // Besides restoring the range, this clears the selected interval.
            builder.AddAttribute(23, "OnClick", EventCallback.Factory.Create(this, () => ResetDateRange()));
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddMarkupContent(25, "<i class=\"fa-solid fa-magnifying-glass\"></i>Reset Zoom");
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n\r\n    ");

            builder.AddContent(27, ChildContent);
            builder.AddMarkupContent(28, "\r\n\r\n    ");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "action-buttons");

            builder.OpenComponent<ActionButton>(32);
            // -1 and 1 step one whole interval back or forward; see IntervalAction.
            builder.AddAttribute(33, "OnClick", EventCallback.Factory.Create(this, () => IntervalAction(-1)));
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddMarkupContent(35, "<i class=\"fa-solid fa-arrow-left\"></i>");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(36, "\r\n        ");

            builder.OpenComponent<ActionButton>(37);
            builder.AddAttribute(38, "OnClick", EventCallback.Factory.Create(this, () => IntervalAction(1)));
            builder.AddAttribute(39, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.AddMarkupContent(40, "<i class=\"fa-solid fa-arrow-right\"></i>");
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            DataSource.PropertyChanged += OnFilterModelUpdated;
        }

        private void OnFilterModelUpdated(object? sender, PropertyChangedEventArgs a)
        {
            // Captured only once, so later pans, zooms and picks never change the reset target.
            if(DataSource.Initialised && initialDateRange is null)
            {
                initialDateRange = DataSource.DateRange;
            }

            // InvokeAsync is used because the event can fire outside the renderer's dispatcher.
            InvokeAsync(StateHasChanged);
        }

        private async Task SelectedTrendIntervalChanged(TrendIntervalEnum? value)
        {
            TrendInterval = value;

            // Choosing no interval restores the initial range. Choosing one keeps the current
            // start and sets the end to start plus the interval, so 08:00–20:00 with a one-hour
            // interval becomes 08:00–09:00.
            if (value is null)
            {
                await ResetDateRange();
            }
            else
            {
                var start = DataSource.DateRange.Start;
                var end = start.Add(IntervalTimeSpan);
                await DataSource.SetDateRange(new(start, end), true);
            }
        }

        public async Task ResetDateRange()
        {
            TrendInterval = null;

            // Before initialization has been observed, only TrendInterval is cleared.
            if (initialDateRange is not null)
            {
                await DataSource.SetDateRange(initialDateRange.Value, true);
            }

            // Forces a render so the selector shows the cleared interval even when the range does
            // not change.
            StateHasChanged();
        }

        private async Task DatePickerChanged(DateTime start)
        {
            // With no interval the current width is kept: for a range of 10:00–12:00, picking
            // 14:00 gives 14:00–16:00.
            var end = start + IntervalTimeSpan;
            await DataSource.SetDateRange(new(start, end), true);
        }

        private async Task IntervalAction(int direction)
        {
            // Math.Sign limits the step to -1, 0 or 1, so any magnitude moves exactly one
            // interval. Example: 10:00–12:00 with no interval and direction 1 gives an adjustment
            // of 2h, so the new range is 12:00–14:00.
            var adjustment = Math.Sign(direction) * IntervalTimeSpan;
            var start = DataSource.DateRange.Start + adjustment;
            var end = start.Add(IntervalTimeSpan);
            await DataSource.SetDateRange(new(start, end), true);
        }

        /// <summary>
        /// Evaluated again on each access, so with no interval it always reflects the source's
        /// current range and not a stored width.
        /// </summary>
        private TimeSpan IntervalTimeSpan => TrendInterval switch
        {
            null => DataSource.DateRange.End - DataSource.DateRange.Start,
            var i => i.Value.ToTimeSpan()
        };
    }
}
