/*
 * Lists the newest events of the cascaded graph data source's controller inside that source's date
 * range. OnParametersSetAsync subscribes to the source's PropertyChanged event and loads once for
 * each new source instance. After that, only a DateRange change reloads, and Dispose removes the
 * subscription. Load asks the event service for at most MaxEvents events, sorted by Timestamp
 * descending. BuildRenderTree then shows a spinner, an empty note, or the rows plus a note when
 * more events exist than are listed.
 */
using System.ComponentModel;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components.Graph;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NodaTime;

namespace SyriTec.DataViewer.Web.UI.Components.EventList;

/// <summary>
/// The controller's events within the range the graphs show, newest first. It follows the cascaded
/// graph data source and reloads when its controller or range changes.
/// </summary>
[Authorize]
public class EventListContainer : ComponentBase, IDisposable
{
    /// <summary>At most this many events are listed for one range.</summary>
    private const int MaxEvents = 200;

    [CascadingParameter]
    public GraphDataSource DataSource { get; set; } = null!;

    [CascadingParameter]
    public CascadingReportTimeZoneState? CascadingReportTimeZoneState { get; set; }

    [Inject]
    public IEventModelCrudService _eventService { private get; init; } = null!;

    /// <summary>
    /// The source this component is currently hooked to. Comparing it with DataSource is how a
    /// newly cascaded source is detected.
    /// </summary>
    private GraphDataSource? _subscribed;
    private List<EventListModel>? _events;
    /// <summary>
    /// The service's count of all matching events, which can be larger than the number listed.
    /// </summary>
    private int _total;

    protected override async Task OnParametersSetAsync()
    {
        // A reference comparison. Re-cascading the same source instance on a parent render causes
        // neither a second subscription nor a reload.
        if (_subscribed == DataSource)
            return;

        // Unhooks the previous source before switching, so its range changes no longer reach this
        // component.
        if (_subscribed != null)
            _subscribed.PropertyChanged -= OnDataSourceChanged;
        _subscribed = DataSource;
        DataSource.PropertyChanged += OnDataSourceChanged;
        await Load();
    }

    /// <summary>
    /// An async void event handler. Changes to other properties, including ControllerId, are
    /// ignored. The event may be raised off the renderer's context, so Load runs through
    /// InvokeAsync.
    /// </summary>
    private async void OnDataSourceChanged(object? sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(GraphDataSource.DateRange))
            await InvokeAsync(Load);
    }

    private async Task Load()
    {
        // When ControllerId is Guid.Empty, nothing is queried and _events keeps its previous
        // value. On the first load that value is null, so the spinner stays.
        if (DataSource.ControllerId == Guid.Empty)
            return;

        var range = DataSource.DateRange;
        var filter = new EventFilterModel
        {
            Controller = new ControllerModel { Id = DataSource.ControllerId },
            StartDate = range.Start,
            EndDate = range.End
        };
        // Passes 0 and MaxEvents as the paging arguments and a descending Timestamp order, so the
        // newest events come first.
        var result = await _eventService.List(filter, new OrderInfoModel(nameof(EventListModel.Timestamp), ListSortDirection.Descending), 0, MaxEvents);
        _events = result.Items;
        _total = result.TotalCount;
        // Needed because Load also runs from the PropertyChanged handler, outside the lifecycle
        // methods that re-render on their own.
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "event-list");
        builder.AddMarkupContent(1, "<h3>Events</h3>");
        // Null means no load has finished yet.
        if (_events == null)
        {
            builder.OpenComponent<LoadingSpinner>(2);
            builder.CloseComponent();
        }
        else if (_events.Count == 0)
        {
            builder.AddMarkupContent(3, "<p class=\"no-data\">No events in this range</p>");
        }
        else
        {
            // Without a cascaded report time zone, timestamps are shown in UTC.
            var zone = CascadingReportTimeZoneState?.TimeZone ?? DateTimeZone.Utc;
            foreach (var item in _events)
            {
                builder.OpenElement(4, "event-list-item");
                // Keying each row by event Id lets Blazor match rows across reloads even though
                // every iteration reuses sequence numbers 4 to 10.
                builder.SetKey(item.Id);
                builder.OpenElement(5, "time");
                builder.AddContent(6, item.Timestamp.ToTimeZone(zone).ToSyritecStringFormat(zone, false, false));
                builder.CloseElement();
                builder.OpenComponent<SummaryForEventSeverity>(7);
                builder.AddAttribute(8, "Value", item.Severity);
                builder.CloseComponent();
                builder.OpenElement(9, "span");
                builder.AddContent(10, item.Name);
                builder.CloseElement();
                builder.CloseElement();
            }
            // Example: with 350 matching events and 200 listed, this shows "Showing the latest 200
            // of 350 events".
            if (_total > _events.Count)
            {
                builder.OpenElement(11, "p");
                builder.AddContent(12, $"Showing the latest {_events.Count} of {_total} events; zoom in to see the rest.");
                builder.CloseElement();
            }
        }
        builder.CloseElement();
    }

    public void Dispose()
    {
        // Unhooks from the last source so it does not keep calling into a disposed component.
        if (_subscribed != null)
            _subscribed.PropertyChanged -= OnDataSourceChanged;
    }
}
