/*
 * Renders a Reset button driven by the cascaded data source and vertical zoom state. It counts as
 * visible while the source's range differs from the DateRange parameter or a vertical zoom
 * override is active. Clicking clears the override and then restores the parameter range. It
 * re-renders on change events from both objects and detaches from them on Dispose.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Components.Graph
{
    [Authorize]
    public class DateRangeResetButton : ComponentBase, IDisposable
    {
        [CascadingParameter]
        public GraphDataSource DataSource {  get; set; }

        [CascadingParameter]
        public GraphVerticalZoomState VerticalZoomState { get; set; }

        [Parameter]
        public DateRange DateRange { get; set; }

        /// <summary>
        /// Example: the parameter is the default window, and after a pan the source range differs,
        /// so Visible is true until a reset makes them equal again.
        /// </summary>
        private bool Visible => DateRange != DataSource.DateRange || VerticalZoomState.VerticalZoomOverrideState;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetRange));
            builder.AddAttribute(2, "visible", Visible);
            builder.AddMarkupContent(4, "\r\n    Reset\r\n");
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            DataSource.PropertyChanged += DataSourceChanged;
            VerticalZoomState.VerticalZoomOverrideStateChanged += VerticalZoomChanged;
        }

        private void DataSourceChanged(object? sender, PropertyChangedEventArgs a)
        {
            StateHasChanged();
        }

        private void VerticalZoomChanged(object? sender, EventArgs a)
        {
            StateHasChanged();
        }

        private async Task ResetRange()
        {
            // The override is cleared independently of the range, so a button shown only because
            // of vertical zoom still resets it.
            if (VerticalZoomState.VerticalZoomOverrideState)
            {
                VerticalZoomState.VerticalZoomOverrideState = false;
            }

            // SetDateRange is called only when the range actually differs, so a zoom-only reset
            // triggers no range update.
            if(DataSource.DateRange != DateRange)
            {
                await DataSource.SetDateRange(DateRange, true);
            }
        }

        public void Dispose()
        {
            DataSource.PropertyChanged -= DataSourceChanged;
            VerticalZoomState.VerticalZoomOverrideStateChanged -= VerticalZoomChanged;
        }
    }
}
