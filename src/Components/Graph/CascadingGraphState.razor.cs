/*
 * Wraps its child content in two nested cascading values: the injected GraphDataSource and the
 * OnPlotDataChanged callback. It then renders ChildContent with that same data source as its
 * argument. On each parameter update it reinitializes the data source only when the controller id,
 * series set or date range differ from what was last applied. It re-renders on the source's
 * PropertyChanged events and removes that handler on Dispose.
 */
using SyriTec.DataViewer.Web.UI.Utilities;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel;

namespace SyriTec.DataViewer.Web.UI.Components.Graph
{
    [Authorize]
    public class CascadingGraphState : ComponentBase, IDisposable
    {
        /// <summary>
        /// The last DateRange sent to Initialize. It starts null, so a null DateRange parameter
        /// counts as unchanged, and the controller and series checks alone then decide whether to
        /// initialize.
        /// </summary>
        private DateRange? previousDateRange = null;

        [Parameter]
        [EditorRequired]
        public required Guid ControllerId { get; set; }

        [Parameter]
        [EditorRequired]
        public required RenderFragment<GraphDataSource> ChildContent { get; set; }

        [Parameter]
        [EditorRequired]
        public required HashSet<Guid> SeriesIds { get; set; }

        [Parameter]
        public EventCallback OnPlotDataChanged { get; set; }

        [Parameter]
        public DateRange? DateRange { get; set; }

        [Inject]
        public required GraphDataSource DataSource { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<GraphDataSource>>(0);
            builder.AddAttribute(1, "Value", DataSource);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(callbackBuilder =>
            {
                // The callback cascade is named "PlotDataChanged", so descendants receive it by
                // that name and not only by the EventCallback type.
                callbackBuilder.OpenComponent<CascadingValue<EventCallback>>(3);
                callbackBuilder.AddAttribute(4, "Value", OnPlotDataChanged);
                callbackBuilder.AddAttribute(5, "Name", "PlotDataChanged");
                callbackBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    // ChildContent is a RenderFragment<GraphDataSource>, so the child markup gets
                    // the same instance that also cascades to its descendants.
                    contentBuilder.AddContent(7, ChildContent(DataSource));
                }));
                callbackBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            DataSource.PropertyChanged += OnPropertyChanged;
        }

        protected override async Task OnParametersSetAsync()
        {
            // Controller id and series are read back from the data source, while the range is
            // cached locally. SetEquals ignores order and duplicates, so {A,B} against {B,A}
            // counts as unchanged and skips the reload.
            if (DataSource.ControllerId == ControllerId
                && DataSource.SeriesIds.SetEquals(SeriesIds)
                && previousDateRange == DateRange)
            {
                return;
            }

            // The range is recorded before the await, so it holds the requested value even while
            // initialization is still running.
            previousDateRange = DateRange;
            await InitializeGraphState();
        }

        /// <summary>
        /// Public and virtual, so it can be called or overridden to reload with the current
        /// parameters without the change check.
        /// </summary>
        public virtual async Task InitializeGraphState()
        {
            await DataSource.Initialize(ControllerId, SeriesIds, DateRange);
        }

        private void OnPropertyChanged(object? sender, PropertyChangedEventArgs a)
        {
            // InvokeAsync runs StateHasChanged on the renderer's dispatcher, because the event can
            // be raised outside a render context.
            InvokeAsync(StateHasChanged);
        }

        public void Dispose()
        {
            // Without this the data source keeps a reference to the disposed component and keeps
            // asking it to re-render.
            DataSource.PropertyChanged -= OnPropertyChanged;
        }
    }
}
