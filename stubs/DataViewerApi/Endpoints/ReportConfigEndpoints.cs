// Stand-in for the DataViewer web API server (not part of this repository's product): the clinical report's parameters, settings, alarms and plots.
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Admin;
using SyriTec.DataViewer.Web.Shared.Validation;

namespace DataViewerApi;

public static class ReportConfigEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var parameters = api.MapGroup("ClinicalReportParameter");
        parameters.MapSelections(c => c.S.ReportParameters.Select(p => new ClinicalReportParameterSummaryModel { Id = p.Id, Name = NameOf(c.S, p) }));
        parameters.MapList<ClinicalReportParameterListModel, ClinicalReportParameterFilterModel>(c => c.S.ReportParameters.Select(p =>
        {
            var s = c.S.DataSeries.Find(p.SeriesId);
            return new ClinicalReportParameterListModel
            {
                Id = p.Id, DisplayOrder = p.DisplayOrder, Series = c.S.SeriesSummary(p.SeriesId)!, Icon = p.DisplayClass ?? "", DisplayColour = p.DisplayColour ?? "",
                DisplayName = p.DisplayName ?? (s is null ? null : Store.SeriesLabel(s)), DisplayNameFromSeries = p.DisplayName is null,
                DisplayShortName = p.DisplayShortName ?? s?.ShortName ?? "", DisplayShortNameFromSeries = p.DisplayShortName is null,
                DisplayUnits = p.DisplayUnits ?? s?.Units ?? "", DisplayUnitsFromSeries = p.DisplayUnits is null,
                DisplayPrecision = p.DisplayPrecision ?? s?.Precision ?? 0, DisplayPrecisionFromSeries = p.DisplayPrecision is null,
            };
        }), (f, r) => f.Series is null || r.Series?.Id == f.Series.Id, "DisplayOrder");
        parameters.MapEditing<ReportParameterRow, ClinicalReportParameterEditRetrieveModel, ClinicalReportParameterUpdateModel>(s => s.ReportParameters, (c, id) => c.S.ReportParameters.Get(id, "report parameter"), (c, p) => ParameterModel(c.S, p),
            c => new ClinicalReportParameterEditRetrieveModel { DisplayOrder = NextOrder(c.S.ReportParameters.Select(p => p.DisplayOrder)) },
            SaveParameter, m => m.Id, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit);

        var settings = api.MapGroup("ClinicalReportSetting");
        settings.MapSelections(c => Settings(c).Select(r => new ClinicalReportSettingSummaryModel { Id = r.Id, Name = NameOf(c.S, r) }));
        settings.MapList<ClinicalReportSettingListModel, ClinicalReportSettingFilterModel>(c => Settings(c).Select(r => new ClinicalReportSettingListModel
        {
            Id = r.Id, Name = NameOf(c.S, r), DisplayOrder = r.DisplayOrder, IncludeInSummary = r.IncludeInSummary, SyritecOnly = r.SyritecOnly,
        }), (f, r) => (!f.InSummary || r.IncludeInSummary) && (!f.SyritecOnly || r.SyritecOnly), "DisplayOrder");
        settings.MapEditing<ReportSettingRow, ClinicalReportSettingEditRetrieveModel, ClinicalReportSettingUpdateModel>(s => s.ReportSettings, (c, id) => Find(Settings(c), id, "report setting"), (c, r) => SettingModel(c.S, r),
            c => new ClinicalReportSettingEditRetrieveModel { DisplayOrder = NextOrder(c.S.ReportSettings.Select(p => p.DisplayOrder)), IncludeInSummary = true },
            SaveSetting, m => m.Id, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit);

        var alarms = api.MapGroup("ClinicalReportAlarm");
        alarms.MapSelections(c => Alarms(c).Select(r => new ClinicalReportAlarmSummaryModel { Id = r.Id, AlarmName = AlarmName(c.S, r) }), "AlarmName");
        alarms.MapList<ClinicalReportAlarmListModel, ClinicalReportAlarmFilterModel>(c => Alarms(c).Select(r => new ClinicalReportAlarmListModel
        {
            Id = r.Id, AlarmName = AlarmName(c.S, r), SyritecOnly = r.SyritecOnly,
        }), (f, r) => !f.SyritecOnly || r.SyritecOnly, "AlarmName");
        alarms.MapEditing<ReportAlarmRow, ClinicalReportAlarmEditRetrieveModel, ClinicalReportAlarmUpdateModel>(s => s.ReportAlarms, (c, id) => Find(Alarms(c), id, "report alarm"), (c, r) => AlarmModel(c.S, r),
            _ => new ClinicalReportAlarmEditRetrieveModel(), SaveAlarm, m => m.Id, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit, ConfigEndpoints.RequireEdit);

        var plots = api.MapGroup("ClinicalReportPlot");
        plots.MapSelections(c => Plots(c).Select(p => new ClinicalReportPlotSummaryModel { Id = p.Id, Name = p.Name }));
        plots.MapList<ClinicalReportPlotListModel, ClinicalReportPlotFilterModel>(c => Plots(c).Select(p => Lists.Copy<ClinicalReportPlotListModel>(p, x => x.ContainedSeries = p.Series.Count)), null, "DisplayOrder");
        plots.Delete("", c => Remove(c, c.S.ReportPlots, "report plot"));

        var plotConfig = api.MapGroup("ClinicalReportPlotsConfig");
        plotConfig.Get("GetPlotForEdit", c =>
        {
            var p = Find(Plots(c), c.Q<Guid>("id"), "report plot");
            return Lists.Copy<ClinicalReportPlotEditRetrieveModel>(p, m => m.DataPlotSeries = p.Series.OrderBy(x => x.DisplayOrder)
                .Select(x => Lists.Copy<DataPlotSeriesEditRetrieveModel>(x, e => e.Series = c.S.SeriesSummary(x.SeriesId)!)).ToList());
        });
        plotConfig.Post("InsertClinicalReportPlot", c =>
        {
            c.S.ReportPlots.Add(SavePlot(c, new ReportPlotRow(), c.Body<ClinicalReportPlotEditRetrieveModel>()));
            return null;
        });
        plotConfig.Post("UpdateClinicalReportPlot", c =>
        {
            var model = c.Body<ClinicalReportPlotEditRetrieveModel>();
            SavePlot(c, c.S.ReportPlots.Get(model.Id, "report plot"), model);
            return null;
        });
    }

    /// <summary>The label of a parameter: its own display name, else its series'.</summary>
    public static string NameOf(Store s, ReportParameterRow p) =>
        p.DisplayName ?? (s.DataSeries.Find(p.SeriesId) is { } series ? Store.SeriesLabel(series) : "(deleted series)");

    public static string NameOf(Store s, ReportSettingRow r) => r.CustomName ?? s.SettingMappings.Find(r.SettingId)?.DisplayName ?? "(deleted setting)";

    public static string AlarmName(Store s, ReportAlarmRow r) => s.AlarmMappings.Find(r.AlarmId)?.GenericName ?? "(deleted alarm)";

    /// <summary>Syritec-only items are for internal staff only.</summary>
    public static IEnumerable<ReportSettingRow> Settings(Ctx c) => c.S.ReportSettings.Where(r => c.Me.IsStaff || !r.SyritecOnly);

    public static IEnumerable<ReportAlarmRow> Alarms(Ctx c) => c.S.ReportAlarms.Where(r => c.Me.IsStaff || !r.SyritecOnly);

    public static IEnumerable<ReportPlotRow> Plots(Ctx c) => c.S.ReportPlots.Where(r => c.Me.IsStaff || !r.IsSyritecOnly);

    private static T Find<T>(IEnumerable<T> rows, Guid id, string what) where T : Row =>
        rows.FirstOrDefault(r => r.Id == id) ?? throw new ApiException(404, $"No {what} with id {id}.");

    private static object? Remove<T>(Ctx c, Table<T> table, string what) where T : Row
    {
        ConfigEndpoints.RequireEdit(c);
        table.Remove(table.Get(c.Q<Guid>("id"), what).Id);
        return null;
    }

    private static readonly DataPlotSeriesEditRetrieveValidator SeriesRule = new();

    private static int NextOrder(IEnumerable<int> orders) => orders.DefaultIfEmpty(0).Max() + 1;

    private static Guid SeriesId(Store s, DataSeriesSummaryModel? series) =>
        series is { } x && x.Id != Guid.Empty ? s.DataSeries.Get(x.Id, "data series").Id : throw new ApiException(400, "Series is required.");

    private static string? Blank(string? text) => string.IsNullOrWhiteSpace(text) ? null : text.Trim();

    private static ClinicalReportParameterEditRetrieveModel ParameterModel(Store s, ReportParameterRow p) =>
        Lists.Copy<ClinicalReportParameterEditRetrieveModel>(p, m => m.Series = s.SeriesSummary(p.SeriesId)!);

    private static ReportParameterRow SaveParameter(Ctx c, ReportParameterRow row, ClinicalReportParameterUpdateModel m)
    {
        if (m.DisplayPrecision is < 0 or > 10)
            throw new ApiException(400, "Precision must be between 0 and 10.");
        row.SeriesId = SeriesId(c.S, m.Series);
        row.DisplayOrder = m.DisplayOrder;
        (row.DisplayClass, row.DisplayColour) = (Blank(m.DisplayClass), Blank(m.DisplayColour));
        (row.DisplayName, row.DisplayShortName, row.DisplayUnits) = (Blank(m.DisplayName), Blank(m.DisplayShortName), Blank(m.DisplayUnits));
        (row.DisplayType, row.DisplayPrecision) = (m.DisplayType, m.DisplayPrecision);
        return row;
    }

    private static ClinicalReportSettingEditRetrieveModel SettingModel(Store s, ReportSettingRow r) => Lists.Copy<ClinicalReportSettingEditRetrieveModel>(r, m =>
    {
        m.Setting = s.SettingMappings.Find(r.SettingId) is { } setting ? Lists.Copy<SettingMappingSummaryModel>(setting) : null!;
        m.SecondarySetting = s.SettingMappings.Find(r.SecondarySettingId) is { } second ? Lists.Copy<SettingMappingSummaryModel>(second) : null;
    });

    private static ReportSettingRow SaveSetting(Ctx c, ReportSettingRow row, ClinicalReportSettingUpdateModel m)
    {
        row.SettingId = m.Setting is { } x && x.Id != Guid.Empty ? c.S.SettingMappings.Get(x.Id, "setting mapping").Id : throw new ApiException(400, "Setting is required.");
        row.SecondarySettingId = m.SecondarySetting is { } y && y.Id != Guid.Empty ? c.S.SettingMappings.Get(y.Id, "setting mapping").Id : null;
        row.CustomName = Blank(m.CustomName);
        (row.DisplayOrder, row.IncludeInSummary, row.SyritecOnly) = (m.DisplayOrder, m.IncludeInSummary, m.SyritecOnly);
        return row;
    }

    private static ClinicalReportAlarmEditRetrieveModel AlarmModel(Store s, ReportAlarmRow r) =>
        Lists.Copy<ClinicalReportAlarmEditRetrieveModel>(r, m => m.Alarm = s.AlarmMappings.Find(r.AlarmId) is { } a ? Lists.Copy<AlarmMappingSummaryModel>(a) : null!);

    private static ReportAlarmRow SaveAlarm(Ctx c, ReportAlarmRow row, ClinicalReportAlarmUpdateModel m)
    {
        row.AlarmId = m.Alarm is { } x && x.Id != Guid.Empty ? c.S.AlarmMappings.Get(x.Id, "alarm mapping").Id : throw new ApiException(400, "Alarm is required.");
        row.SyritecOnly = m.SyritecOnly;
        return row;
    }

    private static ReportPlotRow SavePlot(Ctx c, ReportPlotRow row, ClinicalReportPlotEditRetrieveModel m)
    {
        ConfigEndpoints.RequireEdit(c);
        var name = Lists.Required(m.Name, "Name is required.");
        var series = (m.DataPlotSeries ?? new()).Select(x => new ReportPlotSeriesRow
        {
            Id = x.Id == Guid.Empty ? Guid.NewGuid() : x.Id, SeriesId = SeriesId(c.S, x.Series), IsSelectedByDefault = x.IsSelectedByDefault,
            Color = x.Color, DisplayOrder = x.DisplayOrder, MinPlotLimit = x.MinPlotLimit, MaxPlotLimit = x.MaxPlotLimit,
            DisplayName = Blank(x.DisplayName), DisplayShortName = Blank(x.DisplayShortName), DisplayUnits = Blank(x.DisplayUnits),
            DisplayType = x.DisplayType, DisplayPrecision = x.DisplayPrecision,
        }).ToList();
        if ((m.DataPlotSeries ?? new()).Select(x => SeriesRule.Validate(x)).FirstOrDefault(r => !r.IsValid) is { } invalid)
            throw new ApiException(400, invalid.Errors[0].ErrorMessage);
        (row.Name, row.DisplayOrder, row.IsPrimary, row.IsSyritecOnly, row.Series) = (name, m.DisplayOrder, m.IsPrimary, m.IsSyritecOnly, series);
        return row;
    }

    /// <summary>A report plot as a data plot: each series with its overrides applied.</summary>
    public static DataPlotModel PlotModel(Store s, ReportPlotRow p) => new()
    {
        Id = p.Id,
        Name = p.Name,
        PlotSeries = p.Series.OrderBy(x => x.DisplayOrder).Select(x =>
        {
            var series = s.DataSeries.Find(x.SeriesId);
            return new DataPlotSeriesModel
            {
                Id = x.Id, ParentPlot = p.Id, Series = s.SeriesSummary(x.SeriesId)!, Color = x.Color, IsSelectedByDefault = x.IsSelectedByDefault,
                Name = x.DisplayName ?? (series is null ? "(deleted series)" : Store.SeriesLabel(series)),
                ShortName = x.DisplayShortName ?? series?.ShortName ?? "",
                Precision = x.DisplayPrecision ?? series?.Precision ?? 2,
                DisplayType = x.DisplayType ?? TrendDisplayType.Line,
            };
        }).ToList(),
    };
}
