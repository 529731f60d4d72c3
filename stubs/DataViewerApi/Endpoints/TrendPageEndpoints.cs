// Stand-in for the DataViewer web API server (not part of this repository's product): trend and daily-plot pages, their plots and plot series.
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace DataViewerApi;

/// <summary>
/// Pages are shared by all users. Anyone who may view controllers may change them, except
/// read-only pages (and their plots and series), which need report-configuration rights.
/// </summary>
public static class TrendPageEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var pages = api.MapGroup("DataPage");
        pages.MapSelections(c => Pages(c).Select(r => Lists.Copy<DataPageSummaryModel>(r)));
        pages.MapList<DataPageListModel, DataPageFilterModel>(c => Pages(c).Select(p => new DataPageListModel
        {
            Id = p.Id, Name = p.Name, IsReadOnly = p.IsReadOnly, PageType = p.PageType,
            Plots = c.S.DataPlots.Where(x => x.PageId == p.Id).OrderBy(x => x.Order).Select(x => PlotModel(c.S, x)).ToList(),
        }), (f, r) => f.PageType is not { Count: > 0 } types || types.Contains(r.PageType), "Name");
        pages.Get("display", c => Lists.Copy<DataPageDisplayModel>(Page(c, c.Q<Guid>("id"))));
        pages.MapEditing<DataPageRow, DataPageEditRetrieveModel, DataPageUpdateModel>(s => s.DataPages, Page, (_, p) => Lists.Copy<DataPageEditRetrieveModel>(p),
            _ => new DataPageEditRetrieveModel { Name = "", PageType = DataPageType.TrendData }, SavePage, m => m.Id, Check, Check, Check, (c, page) =>
            {
                Editable(c, page);
                foreach (var plot in c.S.DataPlots.Where(x => x.PageId == page.Id).ToList())
                    RemovePlot(c.S, plot.Id);
            });

        var plots = api.MapGroup("DataPlot");
        plots.MapSelections(c => Plots(c).Select(r => Lists.Copy<DataPlotSummaryModel>(r)));
        // DataPlotModel carries no page, so the ParentPage filter is applied to the rows here.
        plots.MapList<DataPlotModel, DataPlotFilterModel>(c =>
        {
            var parents = c.Q<DataPlotFilterModel>("filter")?.ParentPage?.Select(p => p.Id).ToHashSet();
            return Plots(c).Where(x => parents is not { Count: > 0 } || parents.Contains(x.PageId)).OrderBy(x => x.Order).Select(x => PlotModel(c.S, x));
        }, null, "Name");
        plots.Get("display", c => PlotModel(c.S, Plot(c, c.Q<Guid>("id"))));
        plots.MapEditing<DataPlotRow, DataPlotEditRetrieveModel, DataPlotUpdateModel>(s => s.DataPlots, Plot, (c, x) => new DataPlotEditRetrieveModel { Id = x.Id, Name = x.Name, ParentPageId = Lists.Copy<DataPageSummaryModel>(c.S.DataPages.Get(x.PageId, "data page")) },
            _ => new DataPlotEditRetrieveModel { Name = "" }, SavePlot, m => m.Id, Check, Check, Check, (c, plot) =>
            {
                Editable(c, c.S.DataPages.Get(plot.PageId, "data page"));
                c.S.DataPlotSeries.RemoveWhere(x => x.PlotId == plot.Id);
            });

        var series = api.MapGroup("DataPlotSeries");
        series.MapSelections(c => PlotSeries(c).Select(x => SeriesModel(c.S, x)));
        series.MapList<DataPlotSeriesModel, DataPlotSeriesFilterModel>(c => PlotSeries(c).Select(x => SeriesModel(c.S, x)),
            (f, r) => f.ParentPlot is not { Count: > 0 } parents || parents.Any(p => p.Id == r.ParentPlot), "Name");
        series.Get("display", c =>
        {
            var x = PlotSeriesRow(c, c.Q<Guid>("id"));
            return Lists.Copy<DataPlotSeriesDisplayModel>(x, m => m.Series = c.S.SeriesSummary(x.SeriesId)!);
        });
        series.MapEditing<DataPlotSeriesRow, DataPlotSeriesModel, DataPlotSeriesUpdateModel>(s => s.DataPlotSeries, PlotSeriesRow, (c, x) => SeriesModel(c.S, x),
            _ => new DataPlotSeriesModel { Name = "", Precision = 2, Color = DataSeriesColor.Blue, DisplayType = TrendDisplayType.Line }, SaveSeries, m => m.Id,
            Check, Check, Check, (c, x) => Editable(c, c.S.DataPages.Get(c.S.DataPlots.Get(x.PlotId, "data plot").PageId, "data page")));
    }

    private static IEnumerable<DataPageRow> Pages(Ctx c) => Viewer(c).S.DataPages;

    private static Ctx Viewer(Ctx c)
    {
        Check(c);
        return c;
    }

    private static void Check(Ctx c) => c.Me.Require(c.Me.Can.CanViewControllers, "You may not use trend pages.");

    private static DataPageRow Page(Ctx c, Guid id) => Pages(c).FirstOrDefault(p => p.Id == id) ?? throw new ApiException(404, "No such data page.");

    private static IEnumerable<DataPlotRow> Plots(Ctx c) => Viewer(c).S.DataPlots;

    private static DataPlotRow Plot(Ctx c, Guid id) => Plots(c).FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "No such data plot.");

    private static IEnumerable<DataPlotSeriesRow> PlotSeries(Ctx c) => Viewer(c).S.DataPlotSeries;

    private static DataPlotSeriesRow PlotSeriesRow(Ctx c, Guid id) => PlotSeries(c).FirstOrDefault(x => x.Id == id) ?? throw new ApiException(404, "No such plot series.");

    private static DataPageRow Editable(Ctx c, DataPageRow page)
    {
        if (page.IsReadOnly)
            c.Me.Require(c.Me.Can.CanEditReportConfiguration, "This page is read-only.");
        return page;
    }

    private static void RemovePlot(Store s, Guid plotId)
    {
        s.DataPlotSeries.RemoveWhere(x => x.PlotId == plotId);
        s.DataPlots.Remove(plotId);
    }

    private static DataPageRow SavePage(Ctx c, DataPageRow row, DataPageUpdateModel m)
    {
        Editable(c, row);
        if (m.IsReadOnly)
            c.Me.Require(c.Me.Can.CanEditReportConfiguration, "You may not make read-only pages.");
        (row.Name, row.IsReadOnly, row.PageType) = (Lists.Required(m.Name, "Name is required."), m.IsReadOnly, m.PageType);
        var order = 0;
        foreach (var id in m.PlotsIds ?? [])
            if (c.S.DataPlots.Find(id) is { } plot && plot.PageId == row.Id)
                plot.Order = ++order;
        return row;
    }

    public static DataPlotModel PlotModel(Store s, DataPlotRow x) => new()
    {
        Id = x.Id, Name = x.Name,
        PlotSeries = s.DataPlotSeries.Where(p => p.PlotId == x.Id).Select(p => SeriesModel(s, p)).ToList(),
    };

    private static DataPlotRow SavePlot(Ctx c, DataPlotRow row, DataPlotUpdateModel m)
    {
        if (c.S.DataPages.Find(row.PageId) is { } current)
            Editable(c, current);
        var page = Editable(c, c.S.DataPages.Get(m.ParentPageId, "data page"));
        if (row.PageId != page.Id)
            row.Order = c.S.DataPlots.Where(x => x.PageId == page.Id).Select(x => x.Order).DefaultIfEmpty(0).Max() + 1;
        (row.Name, row.PageId) = (Lists.Required(m.Name, "Name is required."), page.Id);
        return row;
    }

    private static DataPlotSeriesModel SeriesModel(Store s, DataPlotSeriesRow x) => new()
    {
        Id = x.Id, Name = x.Name, ShortName = x.ShortName ?? "", Precision = x.Precision, Color = x.Color, DisplayType = x.DisplayType,
        Series = s.SeriesSummary(x.SeriesId)!, IsSelectedByDefault = x.IsSelectedByDefault, ParentPlot = x.PlotId,
    };

    private static DataPlotSeriesRow SaveSeries(Ctx c, DataPlotSeriesRow row, DataPlotSeriesUpdateModel m)
    {
        if (c.S.DataPlots.Find(row.PlotId) is { } current)
            Editable(c, c.S.DataPages.Get(current.PageId, "data page"));
        var plot = c.S.DataPlots.Get(m.ParentPlot, "data plot");
        Editable(c, c.S.DataPages.Get(plot.PageId, "data page"));
        var series = m.Series is { } x && x.Id != Guid.Empty ? c.S.DataSeries.Get(x.Id, "data series") : throw new ApiException(400, "Series is required.");
        if (m.Precision is < 0 or > 10)
            throw new ApiException(400, "Precision must be between 0 and 10.");
        row.PlotId = plot.Id;
        row.SeriesId = series.Id;
        row.Name = string.IsNullOrWhiteSpace(m.Name) ? Store.SeriesLabel(series) : m.Name.Trim();
        row.ShortName = string.IsNullOrWhiteSpace(m.ShortName) ? series.ShortName : m.ShortName.Trim();
        (row.Precision, row.Color, row.DisplayType, row.IsSelectedByDefault) = (m.Precision, m.Color, m.DisplayType, m.IsSelectedByDefault);
        return row;
    }
}
