/*
 * Drives the trend and event screens end to end: each test starts a TestApp, fills the API's store
 * through Seed, renders a page or the QuickGrapher layout with bUnit, works its controls, then
 * checks both the markup and the stored rows. TrendSeed supplies a controller whose CSV text goes
 * through CsvImporter, plus pages and plots; every wait is bounded by Wait because the UI fills in
 * from API calls after its first render.
 */
using System.Globalization;
using System.Text;
using AngleSharp.Dom;
using Bunit;
using DataViewerApi;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using SyriTec.DataViewer.Web.UI.Components.Graph;
using SyriTec.DataViewer.Web.UI.Pages;
using SyriTec.DataViewer.Web.UI.Pages.Controller.QuickGrapher;
using SyriTec.DataViewer.Web.UI.Services;
using static SyriTec.DataViewer.Tests.DeviceJobTests;

namespace SyriTec.DataViewer.Tests;

/// <summary>QuickGrapher and the DataPage, DataPlot, DataPlotSeries and Event pages.</summary>
public class TrendJobTests
{
    /// <summary>
    /// Limit for each wait and retried assertion; ten seconds leaves room for the UI's round trips
    /// to the in-process API.
    /// </summary>
    internal static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public async Task PickingAControllerOffersItsTrendsAndDailyPlots()
    {
        await using var app = await TestApp.Start();
        // The id is read inside Seed so it comes from the store under its lock; the picker is
        // matched by the serial instead.
        var id = app.Seed(s => TrendSeed.Controller(s, "C-100").Id);

        var layout = app.Ui.Render<QuickGrapherLayout>();
        Pick(layout, "controller-picker", "C-100");

        // The links carry the picked controller's id; the selectors are exact, so the Trends href
        // must end in a slash and the DailyPlot one must not.
        layout.WaitForAssertion(() => Assert.NotNull(layout.Find($"a[href='/QuickGrapher/{id}/Trends/']")), Wait);
        Assert.NotNull(layout.Find($"a[href='/QuickGrapher/{id}/DailyPlot']"));
    }

    [Fact]
    public async Task TrendsDrawTheFirstPlotWithTheEventsOfItsRange()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            // One page of each type, so the Trends view must list Pump and leave the Daily page
            // out of its page select.
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", "Flow plot", "Flow");
            TrendSeed.Plot(s, DataPageType.DailyPlot, "Daily", "Daily flow", "Flow");
            return c.Id;
        });

        var page = await QuickGrapher<Trends>(app, id);

        // Three items are the seeded events at 01:00, 07:00 and 13:00, all inside 1 March, the day
        // every seeded value falls on.
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("event-list-item").Count), Wait);
        // The only trend page and its plot come up selected, and Flow is selected in the legend
        // because it was seeded with IsSelectedByDefault.
        Assert.Contains("Pump", page.Find("page-select button.selected").TextContent);
        Assert.Contains("Flow plot", page.Find("plot-select button.selected").TextContent);
        Assert.DoesNotContain("Daily", page.Find("page-select").TextContent);
        Assert.Contains("Flow", page.Find("legend-item[selected]").TextContent);
        // The graph renders as a PNG data URI, which appears after the first renders, hence the
        // wait.
        page.WaitForElement("graph-plotter img[src^='data:image/png']", Wait);
        // The date editor starts at midnight on the seeded day; invariant parsing keeps the check
        // independent of the machine's culture.
        Assert.Equal(new DateTime(2025, 3, 1, 0, 0, 0), DateTime.Parse(page.Find("editor-for-date input").GetAttribute("value")!, CultureInfo.InvariantCulture));
    }

    [Fact]
    public async Task PagesAndPlotsAreAddedRenamedAndDeleted()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s => TrendSeed.Controller(s, "C-100").Id);
        var page = await QuickGrapher<Trends>(app, id);

        Click(page, "Add Page");
        page.WaitForElement("data-page-modal input[type=datapage]", Wait).Change("Pump");
        page.Find("data-page-modal form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Pump", page.Find("page-select").TextContent), Wait);
        // A page added from the Trends view is stored as TrendData.
        Assert.Equal(DataPageType.TrendData, app.Seed(s => s.DataPages.Single().PageType));

        Click(page, "Pump");
        Click(page, "Add Plot");
        page.WaitForElement(".blazored-modal input[type=dataplot], .blazored-modal form-field input", Wait).Change("Flow plot");
        page.Find(".blazored-modal form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Flow plot", page.Find("plot-select").TextContent), Wait);

        // The action inside the plot tab opens the edit modal for that plot; ClickInner keeps the
        // click from reaching the tab itself.
        ClickInner(app, page, "plot-select button action");
        page.WaitForElement(".blazored-modal form-field input", Wait).Change("Flow trend");
        page.Find(".blazored-modal form").Submit();
        page.WaitForAssertion(() => Assert.Contains("Flow trend", page.Find("plot-select").TextContent), Wait);
        Assert.Equal("Flow trend", app.Seed(s => s.DataPlots.Single().Name));

        ClickInner(app, page, "plot-select button action");
        var delete = page.WaitForElement(".blazored-modal button.delete", Wait);
        Assert.Equal("button", delete.GetAttribute("type")); // a submit button would also save the plot it deletes
        delete.Click();
        // The store is checked before the markup, so a deletion that only re-rendered the list
        // would still fail here.
        page.WaitForAssertion(() => Assert.Empty(app.Seed(s => s.DataPlots.ToList())), Wait);
        page.WaitForAssertion(() => Assert.DoesNotContain("Flow trend", page.Find("plot-select").TextContent), Wait);
    }

    [Fact]
    public async Task AddedSeriesIsStoredWithItsColourAndShown()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            var c = TrendSeed.Controller(s, "C-100");
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", "Flow plot");
            return c.Id;
        });
        var page = await QuickGrapher<Trends>(app, id);

        page.WaitForElement(".new-series-button", Wait).Click();
        page.WaitForElement("data-plot-series-modal input[type=text]", Wait).Change("Pump flow");
        // Picks the series to draw; the select lists the store's series by name.
        Pick(page, "data-plot-series-modal", "Flow");
        page.Find("data-plot-series-modal select").Change("Green");
        page.Find("data-plot-series-modal form").Submit();

        page.WaitForAssertion(() => Assert.Contains("Pump flow", page.Find("legend-item[selected]").TextContent), Wait);
        var row = app.Seed(s => s.DataPlotSeries.Single());
        // Precision and IsSelectedByDefault are not entered in the form, so 2 and true are the
        // values the add flow fills in.
        Assert.Equal((DataSeriesColor.Green, 2, true), (row.Color, row.Precision, row.IsSelectedByDefault));
        Assert.Equal("Flow", app.Seed(s => s.DataSeries.Find(row.SeriesId)!.Name));
        // Values for the new series id in the plotter's data source show its data was fetched, not
        // just the legend updated.
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindComponent<SeriesGraphPlotter>().Instance.DataSource.DataBySeriesId[row.SeriesId].Values), Wait);
    }

    [Fact]
    public async Task DailyPlotsShowEveryPlotOfTheDailyPages()
    {
        await using var app = await TestApp.Start();
        var id = app.Seed(s =>
        {
            // Both daily plots land on one Daily page because TrendSeed.Plot reuses a page by
            // name; the TrendData plot must stay off this view.
            var c = TrendSeed.Controller(s, "C-100");
            TrendSeed.Plot(s, DataPageType.DailyPlot, "Daily", "Flow by day", "Flow");
            TrendSeed.Plot(s, DataPageType.DailyPlot, "Daily", "Pulse by day", "Pulse");
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", "Trend only", "Flow");
            return c.Id;
        });

        // Opened from its address (a reload): the layout takes the controller from it.
        var page = await QuickGrapher<DailyPlot>(app, id, picked: false);

        // Headings follow the plots' Order, 1 then 2 as TrendSeed.Plot numbers them, and the
        // trend-only plot is absent.
        page.WaitForAssertion(() => Assert.Equal(["Flow by day", "Pulse by day"], page.FindAll("graph-plotter[compact] h3").Select(h => h.TextContent)), Wait);
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll("graph-plotter img[src^='data:image/png']").Count), Wait);
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("event-list-item").Count), Wait);
    }

    [Fact]
    public async Task DataPlotIsInsertedUnderAPickedPage()
    {
        await using var app = await TestApp.Start();
        // The page is added straight to the store with no controller; its Id is what the new plot
        // must point to.
        var pageId = app.Seed(s => s.DataPages.Add(new DataPageRow { Name = "Daily", PageType = DataPageType.DailyPlot }).Id);

        var insert = app.Ui.Render<AutoDataPlotInsertPage>();
        insert.WaitForElement("input[type=text]", Wait).Change("Night flow");
        Pick(insert, "form-field", "Daily");
        insert.Find("form").Submit();

        // Name and page id are compared as a pair, and Single fails if the submit stored more than
        // one plot.
        insert.WaitForAssertion(() => Assert.Equal(("Night flow", pageId), app.Seed(s => s.DataPlots.Select(p => (p.Name, p.PageId)).Single())), Wait);
    }

    [Fact]
    public async Task DataPlotSeriesUpdatePageEditsTheSeriesFields()
    {
        await using var app = await TestApp.Start();
        var seriesId = app.Seed(s =>
        {
            TrendSeed.Controller(s, "C-100");
            TrendSeed.Plot(s, DataPageType.TrendData, "Pump", "Flow plot", "Flow");
            return s.DataPlotSeries.Single().Id;
        });

        var update = app.Ui.Render<AutoDataPlotSeriesUpdatePage>(p => p.Add(x => x.Id, seriesId));
        update.WaitForElement("form-field:has(label:contains('Color')) select", Wait).Change("Red");
        update.Find("form-field:has(label:contains('Precision')) input").Change("3");
        update.Find("form").Submit();

        update.WaitForAssertion(() => Assert.Equal((DataSeriesColor.Red, 3), app.Seed(s => (s.DataPlotSeries.Single().Color, s.DataPlotSeries.Single().Precision))), Wait);
    }

    [Fact]
    public async Task DataPageListFiltersByPageType()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            s.DataPages.Add(new DataPageRow { Name = "Pump", PageType = DataPageType.TrendData });
            return s.DataPages.Add(new DataPageRow { Name = "Daily", PageType = DataPageType.DailyPlot });
        });

        var list = app.Ui.Render<AutoDataPageListPage>();
        // Unfiltered, both pages are listed; choosing DailyPlot in the list's filter must leave
        // only Daily.
        list.WaitForAssertion(() => Assert.Equal(2, list.FindAll("list-item").Count), Wait);
        list.Find("editor-for-list select").Change("DailyPlot");

        list.WaitForAssertion(() => Assert.Equal("Daily", Assert.Single(list.FindAll("list-item item-property-container[property=name]")).TextContent.Trim()), Wait);
    }

    [Fact]
    public async Task EventListShowsThePickedControllersEvents()
    {
        await using var app = await TestApp.Start();
        app.Seed(s =>
        {
            TrendSeed.Controller(s, "C-100");
            var other = s.Controllers.Add(new ControllerRow { SerialNumber = "C-200" });
            return s.Events.Add(new EventRow { ControllerId = other.Id, Timestamp = TrendSeed.Day, Code = 9, Description = "Elsewhere" });
        });

        var list = app.Ui.Render<AutoEventListPage>();
        // Four items are C-100's three seeded events plus the one on C-200.
        list.WaitForAssertion(() => Assert.Equal(4, list.FindAll("list-item").Count), Wait);
        Pick(list, "list-filter", "C-200");

        list.WaitForAssertion(() => Assert.Contains("Elsewhere", Assert.Single(list.FindAll("list-item")).TextContent), Wait);
        Assert.Empty(list.FindAll("list-item[has-action]"));
    }

    /// <summary>
    /// Renders <typeparamref name="TPage"/> for the controller (at /QuickGrapher/{id}/) inside the QuickGrapher layout,
    /// in the modal host, with the controller picked as its controller picker leaves it (unless not <paramref name="picked"/>: the address opened directly).
    /// </summary>
    internal static async Task<IRenderedComponent<SyritecCascadingBlazoredModal>> QuickGrapher<TPage>(TestApp app, Guid controllerId, bool picked = true) where TPage : IComponent
    {
        // The picker's shared state; setting it on the renderer's dispatcher keeps any re-render
        // it triggers on the Blazor sync context.
        var context = app.Ui.Services.GetRequiredService<ControllerContext>();
        if (picked)
            await app.Ui.Renderer.Dispatcher.InvokeAsync(() => context.SetContext(controllerId));
        var navigation = app.Ui.Services.GetRequiredService<NavigationManager>();
        // Navigating first puts the controller id in the address that the body reads below.
        navigation.NavigateTo($"/QuickGrapher/{controllerId}/");
        // The modal host wraps the layout so modals the page opens have somewhere to render.
        return app.Ui.Render<SyritecCascadingBlazoredModal>(p => p.AddChildContent<QuickGrapherLayout>(l => l.Add(x => x.Body, b =>
        {
            b.OpenComponent<TPage>(0);
            // As the router would: the id in the address.
            b.AddAttribute(1, nameof(BaseControllerPage.ControllerId), Guid.Parse(new Uri(navigation.Uri).Segments[2].TrimEnd('/')));
            b.CloseComponent();
        })));
    }

    /// <summary>Opens the first entity select inside <paramref name="scope"/> and picks the option with this text.</summary>
    internal static void Pick<T>(IRenderedComponent<T> page, string scope, string option) where T : IComponent
    {
        page.WaitForElement($"{scope} select-for-entity-model .select-toggle", Wait).Click();
        // Options arrive from the API after the toggle, so First throws until the wanted text is
        // listed and WaitForAssertion retries it; trimming ignores markup whitespace.
        page.WaitForAssertion(() => page.FindAll("select-option").First(o => o.TextContent.Trim() == option).Click(), Wait);
    }

    /// <summary>
    /// Clicks an action inside a clickable tab, until its modal is open, without bubbling to the tab
    /// (whose handler the action's re-render replaces before a bubbled click could reach it).
    /// </summary>
    internal static void ClickInner<T>(TestApp app, IRenderedComponent<T> page, string selector) where T : IComponent =>
        page.WaitForAssertion(() =>
        {
            // Dispatches only while no modal is open, so a retry never opens a second one; the
            // handler id comes from the rendered blazor:onclick attribute, and the task is left
            // unawaited for the retry loop.
            if (page.FindAll(".blazored-modal").Count == 0)
                _ = app.Ui.Renderer.DispatchEventAsync(ulong.Parse(page.Find(selector).GetAttribute("blazor:onclick")!, CultureInfo.InvariantCulture),
                    new Microsoft.AspNetCore.Components.RenderTree.EventFieldInfo { ComponentId = -1 }, new MouseEventArgs(), true);
            Assert.NotEmpty(page.FindAll(".blazored-modal form"));
        }, Wait);
}

/// <summary>What the trend tests upload and configure.</summary>
internal static class TrendSeed
{
    public static readonly DateTime Day = new(2025, 3, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// A controller with, as uploaded: Flow (trend) 0, 1, 2 … every 5 minutes through 1 March, Pulse
    /// (realtime) every 2 s from 12:00 to 12:09:58, and events at 01:00, 07:00 and 13:00.
    /// </summary>
    public static ControllerRow Controller(Store s, string serial)
    {
        var controller = s.Controllers.Add(new ControllerRow { SerialNumber = serial });
        var trend = new StringBuilder("Timestamp,Flow\n");
        // 288 five-minute steps cover 00:00 to 23:55, with Flow equal to the step index, 0 to 287.
        for (int i = 0; i < 288; i++)
            trend.Append(CultureInfo.InvariantCulture, $"{Day.AddMinutes(5 * i):O},{i}\n");
        var realtime = new StringBuilder("Timestamp,Pulse\n");
        // 300 two-second steps cover 12:00:00 to 12:09:58; Pulse cycles 60 to 69 by i modulo 10.
        for (int i = 0; i < 300; i++)
            realtime.Append(CultureInfo.InvariantCulture, $"{Day.AddHours(12).AddSeconds(2 * i):O},{60 + i % 10}\n");
        Upload(s, controller, "trend/a.csv", FileImportType.Trend, trend.ToString());
        Upload(s, controller, "realtime/b.csv", FileImportType.Realtime, realtime.ToString());
        // Three events, at 01:00, 07:00 and 13:00, each with index 0.
        Upload(s, controller, "event/c.csv", FileImportType.Event, $"Timestamp,Code,Index,Description\n{Day.AddHours(1):O},1,0,Low flow\n{Day.AddHours(7):O},2,0,Suction\n{Day.AddHours(13):O},3,0,High power\n");
        return controller;
    }

    /// <summary>
    /// Parses the text by import type, then commits the rows for the controller with the path, the
    /// text length and Day.
    /// </summary>
    private static void Upload(Store s, ControllerRow controller, string path, FileImportType type, string text) =>
        CsvImporter.Commit(s, controller, path, text.Length, Day, type, CsvImporter.Parse(type, text));

    /// <summary>A plot (on the named page of this type, made if missing) drawing the named series.</summary>
    public static DataPlotRow Plot(Store s, DataPageType type, string pageName, string plotName, params string[] series)
    {
        // Reuses any page with this name whatever its type, so a second call for Daily adds to the
        // first Daily page.
        var page = s.DataPages.FirstOrDefault(p => p.Name == pageName) ?? s.DataPages.Add(new DataPageRow { Name = pageName, PageType = type });
        // Order counts the page's plots so far plus one: the first plot on a page is 1, the second
        // 2.
        var plot = s.DataPlots.Add(new DataPlotRow { Name = plotName, PageId = page.Id, Order = s.DataPlots.Count(p => p.PageId == page.Id) + 1 });
        foreach (var name in series)
            s.DataPlotSeries.Add(new DataPlotSeriesRow
            {
                PlotId = plot.Id, SeriesId = s.DataSeries.Single(x => x.Name == name).Id, Name = name, Precision = 2, IsSelectedByDefault = true,
            });
        return plot;
    }
}
