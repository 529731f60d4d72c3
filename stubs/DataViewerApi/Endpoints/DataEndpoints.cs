// Stand-in for the DataViewer web API server (not part of this repository's product): bulk data, date ranges, events, exception log, raw-data download and re-indexing.
using System.ComponentModel;
using System.Globalization;
using System.Text;
using SyriTec.DataViewer.Common.BulkDataFilterModels;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.Shared.Models;

namespace DataViewerApi;

public static class DataEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        api.MapGroup("BulkDataProvider").Post("GetMultiplePlotData", c =>
        {
            var f = c.Body<MultiSeriesDataFilter>();
            var controller = Controller(c, f.ControllerId);
            var (start, end) = (Api.Utc(f.StartDate), Api.Utc(f.EndDate));
            var step = DataQueries.Step(start, end);
            return new MultiBulkDataResult
            {
                SeriesBulkData = (f.SeriesIds ?? new()).Distinct().Select(id => DataQueries.Series(c.S, controller.Id, id, start, end, step)).ToList(),
                AlarmPlotData = DataQueries.Alarms(c.S, controller.Id, start, end, step),
            };
        });

        var ranges = api.MapGroup("DateRangeProvider");
        ranges.Get("GetControllerDataRange", c => Filtered(c, (f, id) => DataQueries.ControllerTimes(c.S, id, f.StartDate, f.EndDate)));
        ranges.Get("GetControllerDataRangeForReport", c => DataQueries.Range(DataQueries.ControllerTimes(c.S, Controller(c, c.Q<Guid>("controllerId")).Id)));
        ranges.Get("GetMaxSeriesDataRange", c =>
            DataQueries.Range(DataQueries.SeriesTimes(c.S, Controller(c, c.Q<Guid>("controllerId")).Id, c.Q<List<Guid>>("seriesIds") ?? new())));
        ranges.Get("GetSeriesDataRange", c =>
        {
            var f = c.Q<SeriesDataFilter>("filter") ?? throw new ApiException(400, "The filter is missing.");
            return DataQueries.Range(DataQueries.SeriesTimes(c.S, Controller(c, f.ControllerId).Id, [f.SeriesId], Api.Utc(f.StartDate), Api.Utc(f.EndDate)));
        });
        ranges.Get("GetEventDataRange", c => Filtered(c, (f, id) => DataQueries.Events(c.S, id, f.StartDate, f.EndDate).Select(e => e.Timestamp)));
        ranges.Get("GetAlarmDataRange", c => Filtered(c, (f, id) =>
        {
            var mappings = c.S.MappingsByCode();
            return DataQueries.Events(c.S, id, f.StartDate, f.EndDate).Where(e => mappings.ContainsKey((e.Code, e.Index))).Select(e => e.Timestamp);
        }));

        api.MapGroup("EventDataProvider").Get("GetEventData", c =>
        {
            var f = DataFilter(c, "filter");
            return DataQueries.EventPoints(c.S, Controller(c, f.ControllerId).Id, f.StartDate, f.EndDate);
        });

        var events = api.MapGroup("Event");
        events.MapSelections(c => EventRows(c).Select(e => new EventSummaryModel { Id = e.Id, Name = e.Name }));
        events.MapList<EventListModel, EventFilterModel>(EventRows, null, "Timestamp", ListSortDirection.Descending);

        var logs = api.MapGroup("ExceptionLog");
        logs.MapSelections(c => Logs(c).Select(r => Lists.Copy<ExceptionLogSummaryModel>(r)), "Message");
        logs.MapList<ExceptionLogListModel, ExceptionLogFilterModel>(c => Logs(c).Select(r => Lists.Copy<ExceptionLogListModel>(r)), null, "Timestamp", ListSortDirection.Descending);
        logs.Get("display", c => Logs(c).FirstOrDefault(l => l.Id == c.Q<Guid>("id")) is { } l
            ? Lists.Copy<ExceptionLogDisplayModel>(l)
            : throw new ApiException(404, "No such exception log entry."));

        api.MapGroup("RawDataExporter").Get("Download", Download, allowTicket: true);

        var cleanup = api.MapGroup("IndexCleanup");
        cleanup.Post("DeleteAllIndexesForController", c =>
        {
            foreach (var file in Maintenance(c, c.Q<Guid>("controller")))
                CsvImporter.RemoveIndexes(c.S, file, keepFile: true);
            return null;
        });
        cleanup.Post("EnqueueAllTrendDataForController", c =>
        {
            var limit = c.Q<int>("indexHistoryControllerDataLimit");
            var files = Maintenance(c, c.Q<Guid>("controller")).Where(f => f.Type == FileImportType.Trend).OrderByDescending(f => f.WriteTimeUtc);
            Reindex(c.S, limit > 0 ? files.Take(limit) : files);
            return null;
        });
        api.MapGroup("EventIndex").Post("IndexAllEvents", c =>
        {
            c.Me.Require(c.Me.IsStaff && c.Me.Can.CanEditReportConfiguration, "You may not re-index data.");
            Reindex(c.S, c.S.Files.Where(f => f.Type == FileImportType.Event));
            return null;
        });
    }

    /// <summary>The controller, when the caller may see its data.</summary>
    public static ControllerRow Controller(Ctx c, Guid id)
    {
        c.Me.Require(c.Me.Can.CanViewControllers || c.Me.Can.CanGenerateReport, "You may not view controller data.");
        return ControllerEndpoints.Find(c, id);
    }

    private static ControllerDataFilter DataFilter(Ctx c, string name)
    {
        var f = c.Q<ControllerDataFilter>(name) ?? throw new ApiException(400, $"The {name} is missing.");
        (f.StartDate, f.EndDate) = (Api.Utc(f.StartDate), Api.Utc(f.EndDate));
        return f;
    }

    private static DateRangeInfo? Filtered(Ctx c, Func<ControllerDataFilter, Guid, IEnumerable<DateTime>> times)
    {
        var f = DataFilter(c, "filter");
        return DataQueries.Range(times(f, Controller(c, f.ControllerId).Id));
    }

    /// <summary>Events of the controllers the caller sees, by the filter's controller and window (the model carries neither).</summary>
    private static IEnumerable<EventListModel> EventRows(Ctx c)
    {
        var f = c.Q<EventFilterModel>("filter");
        var controllers = (f?.Controller is { } one ? new[] { Controller(c, one.Id) } : ControllerEndpoints.Visible(c)).Select(r => r.Id).ToHashSet();
        var (start, end) = (Api.Utc(f?.StartDate), Api.Utc(f?.EndDate));
        var mappings = c.S.MappingsByCode();
        return c.S.Events.Where(e => controllers.Contains(e.ControllerId) && (start is null || e.Timestamp >= start) && (end is null || e.Timestamp <= end))
            .Select(e => EventModel(c.S, e, mappings));
    }

    private static EventListModel EventModel(Store s, EventRow e, Dictionary<(int, int), AlarmMappingRow> mappings)
    {
        var alarm = s.AlarmOf(e, mappings);
        return new EventListModel { Id = e.Id, Timestamp = e.Timestamp, Name = alarm.Name, Severity = alarm.Priority };
    }

    private static IEnumerable<ExceptionLogRow> Logs(Ctx c)
    {
        c.Me.RequireStaff("You may not view the exception log.");
        return c.S.ExceptionLogs;
    }

    private static IEnumerable<StoredFile> Maintenance(Ctx c, Guid controllerId)
    {
        c.Me.Require(c.Me.IsStaff && c.Me.Can.CanEditReportConfiguration, "You may not re-index data.");
        var controller = c.S.Controllers.Get(controllerId, "controller");
        return c.S.Files.Where(f => f.ControllerId == controller.Id).ToList();
    }

    private static void Reindex(Store s, IEnumerable<StoredFile> files)
    {
        foreach (var file in files.ToList())
        {
            CsvImporter.RemoveIndexes(s, file, keepFile: true);
            CsvImporter.Index(s, file, CsvImporter.Reread(file));
        }
    }

    /// <summary>
    /// The controller's stored rows whose time stamp lies in the window, as CSV: <c>File,Timestamp,Row</c>
    /// (the file's path, the row's time in UTC, the row as uploaded), in time order.
    /// </summary>
    private static object? Download(Ctx c)
    {
        c.Me.Require(c.Me.Can.CanDownloadControllerData, "You may not download controller data.");
        var f = DataFilter(c, "dataFilter");
        var controller = ControllerEndpoints.Find(c, f.ControllerId);
        var csv = new StringBuilder("File,Timestamp,Row\r\n");
        var rows = c.S.Files.Where(x => x.ControllerId == controller.Id)
            .SelectMany(x => x.RowTimes.Select((t, i) => (File: x, Time: t, Line: i)))
            .Where(r => r.Time is { } t && (f.StartDate is null || t >= f.StartDate) && (f.EndDate is null || t <= f.EndDate))
            .OrderBy(r => r.Time).ThenBy(r => r.File.Path, StringComparer.Ordinal).ThenBy(r => r.Line);
        foreach (var (file, time, line) in rows)
            csv.Append(Quote(file.Path)).Append(',').Append(time!.Value.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFZ", CultureInfo.InvariantCulture))
                .Append(',').Append(Quote(file.Lines[line])).Append("\r\n");
        string Stamp(DateTime? t, string open) => t?.ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture) ?? open;
        var serial = string.Concat(controller.SerialNumber.Select(ch => char.IsLetterOrDigit(ch) || ch is '-' or '_' ? ch : '_'));
        return new ApiFile(Encoding.UTF8.GetBytes(csv.ToString()), "text/csv", $"{serial}_{Stamp(f.StartDate, "start")}_{Stamp(f.EndDate, "end")}.csv");
    }

    private static string Quote(string text) => "\"" + text.Replace("\"", "\"\"") + "\"";
}
