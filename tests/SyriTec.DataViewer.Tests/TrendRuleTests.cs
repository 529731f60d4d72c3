/*
 * Trend graph rules are checked end to end: each test starts a TestApp, seeds controllers, series
 * and plots through TrendSeed, and then drives the GraphDataSource service, the rendered
 * QuickGrapher pages or a bare GraphSelectState. Page tests wait on rendered markup and on the
 * source's Initialised and IsLoading flags before asserting, because loading runs asynchronously
 * after render. The helpers QuickGrapher, Click, Pick and Wait come in through the two static
 * imports.
 */
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components.Graph;
using SyriTec.DataViewer.Web.UI.Pages.Controller.QuickGrapher;
using SyriTec.DataViewer.Web.UI.Utilities;
using static SyriTec.DataViewer.Tests.TrendJobTests;
using static SyriTec.DataViewer.Tests.DeviceJobTests;

namespace SyriTec.DataViewer.Tests;

/// <summary>The rules the trend graphs rest on: buckets, ranges, interval steps, zoom, controller switching and read-only pages.</summary>
public class TrendRuleTests
{
    /// <summary>
    /// The seeded day; every expected timestamp below is an offset from it.
    /// </summary>
    private static readonly DateTime Day = TrendSeed.Day;

    /// <summary>
    /// The window decides the bucket (at most 300 a window, rounded up to 5 s, 10 min …): trend
    /// values come as min, mean and max per bucket, stamped with its start; realtime values as they are.
    /// </summary>
    [Theory]
    [InlineData(0, 48, 144, 150, 151, 2)] // 10-minute buckets of two 5-minute values
    [InlineData(0, 24, 288, 150, 150, 1)] // 5-minute buckets
    [InlineData(12, 1, 13, 150, 150, 1)] // 15-second buckets
    public async Task TrendValuesAreBucketedByTheWindow(int fromHour, int hours, int buckets, double min, double max, int weight)
    {
        // Worked buckets: a 48 h window over 300 is 9.6 min, rounded up to 10 min; 24 h gives 4.8
        // min, rounded to 5 min; 1 h gives 12 s, rounded to 15 s. Flow's stored values run from
        // 00:00 to 23:55, so the counts are 288 values paired into 144 buckets, 288 single
        // buckets, and 13 values from 12:00 to 13:00 inclusive.
        await using var app = await TestApp.Start();
        var (controller, flow, pulse) = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            return (c.Id, s.DataSeries.Single(x => x.Name == "Flow").Id, s.DataSeries.Single(x => x.Name == "Pulse").Id);
        });
        var source = app.Ui.Services.GetRequiredService<GraphDataSource>();

        await source.Initialize(controller, [flow, pulse], new DateRange(Day.AddHours(fromHour), Day.AddHours(fromHour + hours)));

        Assert.Equal(buckets, source.DataBySeriesId[flow].Values.Count);
        // A lookup at 12:32 must return the bucket stamped 12:30 in all three cases, since 12:30
        // is a bucket start at every one of these sizes.
        var point = Assert.IsType<TrendDataPoint>(source.GetPoint(flow, Day.AddMinutes(12 * 60 + 32)));
        // Comparing tuples reports every field in one failure; the mean is checked as the
        // midpoint, for example 150.5 for the 10-minute pair 150 and 151.
        Assert.Equal((Day.AddMinutes(12 * 60 + 30), (decimal)min, (decimal)max, (min + max) / 2, weight),
            (point.EventDate, point.Min, point.Max, (double)point.Mean, (int)point.Weight));
        // Pulse is a realtime series, so its 300 values are not bucketed, whatever the window.
        Assert.Equal(300, source.DataBySeriesId[pulse].Values.Count);
        Assert.All(source.DataBySeriesId[pulse].Values, v => Assert.IsType<RealtimeDataPoint>(v));
    }

    [Fact]
    public async Task WithoutARangeTheGraphSpansTheStoredDataOfItsSeries()
    {
        await using var app = await TestApp.Start();
        var (controller, flow, pulse) = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            return (c.Id, s.DataSeries.Single(x => x.Name == "Flow").Id, s.DataSeries.Single(x => x.Name == "Pulse").Id);
        });
        var source = app.Ui.Services.GetRequiredService<GraphDataSource>();

        // With only Pulse, the range is its own stored span: 12:00 to 12:09:58.
        await source.Initialize(controller, [pulse]);
        Assert.Equal(new DateRange(Day.AddHours(12), Day.AddHours(12).AddSeconds(598)), source.DateRange);
        // With both series, the range covers their union, which Flow's full day from 00:00 to
        // 23:55 sets.
        await source.Initialize(controller, [flow, pulse]);
        Assert.Equal(new DateRange(Day, Day.AddMinutes(23 * 60 + 55)), source.DateRange);
        // An id with no stored data falls back to a range starting today.
        await source.Initialize(controller, [Guid.NewGuid()]);
        Assert.Equal(DateTime.Today, source.DateRange.Start);
    }

    [Fact]
    public async Task IntervalStepsAndResetMoveTheWindowAndItsEvents()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", "Flow plot", "Flow");
            return c.Id;
        });
        var page = await QuickGrapher<Trends>(app, id);
        // The seeded plot day holds three events; waiting for them means the page has loaded its
        // data.
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("event-list-item").Count), Wait);
        var source = page.FindComponent<GraphActions>().Instance.DataSource;
        page.WaitForAssertion(() => Assert.True(source.Initialised && !source.IsLoading), Wait);
        // Waits until both the window and the listed event names match, because each step reloads
        // asynchronously.
        void Expect(int fromMinute, int toMinute, params string[] events) => page.WaitForAssertion(() =>
        {
            Assert.Equal(new DateRange(Day.AddMinutes(fromMinute), Day.AddMinutes(toMinute)), source.DateRange);
            Assert.Equal(events, page.FindAll("event-list-item span").Select(e => e.TextContent));
        }, Wait);

        // A 6-hour interval from the day start gives minutes 0 to 360.
        Click(page, "Hour 6");
        Expect(0, 360, "Low flow");
        // The second action button steps forward by one interval width: 360 to 720.
        page.FindAll(".action-buttons button")[1].Click();
        Expect(360, 720, "Suction");
        // The first action button steps back by the same width.
        page.FindAll(".action-buttons button")[0].Click();
        Expect(0, 360, "Low flow");
        Click(page, "Reset Zoom");
        // Reset returns to the data span of 1435 minutes, and the events are listed in the order
        // shown.
        Expect(0, 1435, "High power", "Suction", "Low flow");
        // Stepping forward after a reset moves by the full 1435-minute width, past all the data,
        // so no events remain.
        page.FindAll(".action-buttons button")[1].Click();
        Expect(1435, 2870);
    }

    /// <summary>The trends page of a plot of <paramref name="series"/>, loaded, with the pointer over the graph.</summary>
    private static async Task<(IRenderedComponent<Web.UI.Components.BreezerOverrides.SyritecCascadingBlazoredModal>, GraphDataSource, GraphSelectState)> Hover(TestApp app, string series)
    {
        var id = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", $"{series} plot", series);
            return c.Id;
        });
        var page = await QuickGrapher<Trends>(app, id);
        // Waits for the plot to be drawn as a PNG data image, so the axes exist before the pointer
        // is placed.
        page.WaitForElement("graph-plotter img[src^='data:image/png']", Wait);
        var source = page.FindComponent<GraphActions>().Instance.DataSource;
        page.WaitForAssertion(() => Assert.True(source.Initialised && !source.IsLoading), Wait);
        var graph = page.Find(".graph-selector");
        // Entering and then moving at x = 500 makes the selection state track a hovered time,
        // which the callers read as StartDate.
        graph.PointerEnter(new PointerEventArgs { OffsetX = 500, OffsetY = 100 });
        graph.PointerMove(new PointerEventArgs { OffsetX = 500, OffsetY = 100 });
        return (page, source, page.FindComponent<SelectableGraph>().Instance.GraphSelectState);
    }

    [Fact]
    public async Task HoverShowsValuesAndASelectedSpanIsZoomedInto()
    {
        await using var app = await TestApp.Start();
        var (page, source, selection) = await Hover(app, "Flow");
        var graph = page.Find(".graph-selector");

        // Hovering shows the values of the point under the pointer, to the plot series' precision.
        page.WaitForAssertion(() =>
        {
            // The hovered point is looked up by the same time the selection holds, so the
            // displayed values can be matched against it.
            var point = (TrendDataPoint)source.GetPoint(source.SeriesIds.Single(), selection.StartDate!.Value);
            Assert.Equal($"{point.Min:F2} {point.Mean:F2} {point.Max:F2}", string.Join(' ', page.FindAll("graph-values parameter min, graph-values parameter mean, graph-values parameter max").Select(e => e.TextContent.Trim())));
            // The bounds only confirm that a real Flow bucket was hit, not an empty one.
            Assert.InRange(point.Mean!.Value, 100, 250);
        }, Wait);

        // Two clicks select a span (made again should a redraw that moves the axes drop it); its button zooms to it.
        page.WaitForAssertion(() =>
        {
            // Clicks at 500 and then 200 pick the later end first; the selection orders its ends,
            // as the next test but two shows.
            foreach (var x in selection.State == GraphSelectState.SelectState.SelectedRange ? [] : new[] { 500, 200 })
            {
                graph.PointerMove(new PointerEventArgs { OffsetX = x, OffsetY = 100 });
                graph.PointerDown(new PointerEventArgs { OffsetX = x, OffsetY = 100, Button = 0 });
                graph.PointerUp(new PointerEventArgs { OffsetX = x, OffsetY = 100, Button = 0 });
            }
            Assert.Equal(GraphSelectState.SelectState.SelectedRange, selection.State);
        }, Wait);
        page.WaitForElement(".zoom-button", Wait).Click();

        page.WaitForAssertion(() => Assert.Equal(["High power", "Suction"], page.FindAll("event-list-item span").Select(e => e.TextContent)), Wait);
        // The bounds are loose because the x-to-time mapping depends on the rendered graph size.
        Assert.InRange(source.DateRange.Start, Day.AddHours(1), Day.AddHours(7));
        Assert.InRange(source.DateRange.End, Day.AddHours(13), Day.AddHours(23));

        var plotter = page.FindComponent<SeriesGraphPlotter>();
        // A 200 ms span is widened to 500 ms about its centre at 2 h + 100 ms, giving −150 ms to
        // +350 ms.
        await plotter.InvokeAsync(() => plotter.Instance.ZoomToRange(new DateRange(Day.AddHours(2), Day.AddHours(2).AddMilliseconds(200))));
        Assert.Equal(new DateRange(Day.AddHours(2).AddMilliseconds(-150), Day.AddHours(2).AddMilliseconds(350)), source.DateRange);
    }

    [Fact]
    public async Task HoverOnARealtimeSeriesShowsItsValue()
    {
        await using var app = await TestApp.Start();
        var (page, source, selection) = await Hover(app, "Pulse");
        page.WaitForAssertion(() =>
        {
            var point = (RealtimeDataPoint)source.GetPoint(source.SeriesIds.Single(), selection.StartDate!.Value);
            // A realtime point has one value, so min, mean and max all show it.
            Assert.Equal(Enumerable.Repeat($"{point.Value:F2}", 3), page.FindAll("graph-values parameter min, graph-values parameter mean, graph-values parameter max").Select(e => e.TextContent.Trim()));
        }, Wait);
    }

    [Fact]
    public void SelectionEndsAreOrderedAndADragStartsOver()
    {
        var state = new GraphSelectState();
        // A press and release at the same x counts as one click that sets one end of the
        // selection.
        void Click(float x, DateTime time)
        {
            state.OnPointerDown((x, 10), MouseButton.Left);
            state.OnPointerUp((x, 10), MouseButton.Left, time);
        }

        // Clicks at x 300 (09:00) and then x 100 (03:00) are stored as start 03:00 and end 09:00,
        // with the centre at (300 + 100) / 2 = 200.
        Click(300, Day.AddHours(9));
        Click(100, Day.AddHours(3));
        Assert.Equal((GraphSelectState.SelectState.SelectedRange, Day.AddHours(3), Day.AddHours(9), 200f),
            (state.State, state.StartDate, state.EndDate, state.CenterPosition));

        // A third click after a finished range starts a new one; the following press at 60 is
        // released at 160 after a move.
        Click(50, Day.AddHours(1));
        state.OnPointerDown((60, 10), MouseButton.Left);
        state.OnPointerMove((160, 10), Day.AddHours(5));
        state.OnPointerUp((160, 10), MouseButton.Left, Day.AddHours(5));
        // After that drag the state is back to choosing a first end, with no end date.
        Assert.Equal((GraphSelectState.SelectState.SelectingFirst, (DateTime?)null), (state.State, state.EndDate));
    }

    [Fact]
    public async Task PickingAnotherControllerMovesTheOpenPage()
    {
        await using var app = await TestApp.Start();
        // The second controller is a bare row with no series, which is enough for it to appear in
        // the picker.
        var (first, second) = app.Seed(s => (TrendSeed.Controller(s, "C-100").Id, s.Controllers.Add(new ControllerRow { SerialNumber = "C-200" }).Id));
        var page = await QuickGrapher<Trends>(app, first);
        var navigation = app.Ui.Services.GetRequiredService<NavigationManager>();
        // Places the navigator on the first controller's Trends address, which the picker then
        // rewrites.
        navigation.NavigateTo($"/QuickGrapher/{first}/Trends/");

        Pick(page, "controller-picker", "C-200");

        // The page segment is kept and only the controller id changes.
        page.WaitForAssertion(() => Assert.EndsWith($"/QuickGrapher/{second}/Trends/", navigation.Uri), Wait);
    }

    [Fact]
    public async Task PracticeUsersSeeTheirControllersAndCannotChangeReadOnlyPages()
    {
        const string email = "nurse@clinic.test";
        // The app runs as the practice user, whose email is linked to a practice in the seed.
        await using var app = await TestApp.Start(email);
        var (mine, pageId) = app.Seed(s =>
        {
            var practice = s.Practices.Add(new PracticeRow { Name = "Harbour Clinic", TimeZoneId = "UTC" });
            s.Users.Add(new UserRow { Email = email, PracticeId = practice.Id, Active = true });
            var c = TrendSeed.Controller(s, "C-100");
            // C-900 exists but is not allocated, so it must stay out of the user's picker.
            TrendSeed.Controller(s, "C-900");
            s.Allocate(c.Id, practice.Id);
            var plot = TrendSeed.Plot(s, DataPageType.TrendData, "Standard", "Flow plot", "Flow");
            var page = s.DataPages.Find(plot.PageId)!;
            // Marking the plot's page read-only is what hides the edit actions and makes the
            // service refuse updates.
            page.IsReadOnly = true;
            return (c.Id, page.Id);
        });

        var layout = app.Ui.Render<QuickGrapherLayout>();
        layout.Find("controller-picker .select-toggle").Click();
        // The picker offers None plus only the allocated controller.
        layout.WaitForAssertion(() => Assert.Equal(["None", "C-100"], layout.FindAll("select-option").Select(o => o.TextContent.Trim())), Wait);

        var page = await QuickGrapher<Trends>(app, mine);
        page.WaitForAssertion(() => Assert.Contains("Flow", page.Find("legend-item").TextContent), Wait);
        // None of the page, plot, legend or creation actions are rendered for a read-only page.
        Assert.Empty(page.FindAll("page-select action, plot-select action, plot-legend action, .new-plot-button, .new-series-button"));
        var update = app.Ui.Services.GetRequiredService<IDataPageUpdateModelService>();
        // The update is also refused at the service, not only hidden in the UI, and it fails with
        // the read-only message.
        var refused = await Assert.ThrowsAnyAsync<Exception>(() => update.Update(pageId, new DataPageUpdateModel { Id = pageId, Name = "Mine", PageType = DataPageType.TrendData }));
        Assert.Equal("This page is read-only.", refused.Message);
    }
}
