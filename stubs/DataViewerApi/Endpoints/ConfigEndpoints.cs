// Stand-in for the DataViewer web API server (not part of this repository's product): data series, units, alarm and setting mappings.
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Models;

namespace DataViewerApi;

public static class ConfigEndpoints
{
    public static void Map(RouteGroupBuilder api)
    {
        var series = api.MapGroup("DataSeries");
        series.MapSelections(c => c.S.DataSeries.Select(s => c.S.SeriesSummary(s.Id)!));
        series.MapList<DataSeriesListModel, DataSeriesFilterModel>(c => c.S.DataSeries.Select(s => Lists.Copy<DataSeriesListModel>(s, m =>
        {
            m.IncludedInReports = c.S.ReportParameters.Any(p => p.SeriesId == s.Id) || c.S.ReportPlots.Any(p => p.Series.Any(x => x.SeriesId == s.Id));
            m.CanDelete = !SeriesInUse(c.S, s.Id);
        })), null, "Name");
        series.Get("edit", c => Lists.Copy<DataSeriesEditRetrieveModel>(c.S.DataSeries.Get(c.Q<Guid>("id"), "data series")));
        series.Put("", c =>
        {
            var model = c.Body<DataSeriesUpdateModel>();
            RequireEdit(c);
            var row = c.S.DataSeries.Get(Lists.UpdateId(c, model.Id), "data series");
            if (model.Precision is < 0 or > 10)
                throw new ApiException(400, "Precision must be between 0 and 10.");
            row.DisplayName = Lists.Required(model.DisplayName, "Display name is required.");
            row.ShortName = Lists.Required(model.ShortName, "Short name is required.");
            row.Precision = model.Precision;
            row.Units = model.Units?.Trim() ?? "";
            return Lists.Copy<DataSeriesEditRetrieveModel>(row);
        });
        series.Delete("", c =>
        {
            RequireEdit(c);
            var row = c.S.DataSeries.Get(c.Q<Guid>("id"), "data series");
            if (SeriesInUse(c.S, row.Id))
                throw new ApiException(409, "The series is in use.");
            c.S.DataSeries.Remove(row.Id);
            return null;
        });

        var units = api.MapGroup("StandardUnit");
        units.MapSelections(c => c.S.StandardUnits.Select(u => new StandardUnitModel { Id = u.Id, Name = u.Name }));
        units.MapList<StandardUnitListModel, StandardUnitFilterModel>(c => c.S.StandardUnits.Select(u => new StandardUnitListModel
        {
            Id = u.Id, Name = u.Name, CanDelete = !UnitInUse(c.S, u.Name),
        }), null, "Name");
        units.MapEditing<StandardUnitRow, StandardUnitEditModel, StandardUnitEditModel>(s => s.StandardUnits, (c, id) => c.S.StandardUnits.Get(id, "unit"), (_, u) => new StandardUnitEditModel { Id = u.Id, Name = u.Name },
            _ => new StandardUnitEditModel { Name = "" }, SaveUnit, m => m.Id, RequireEdit, RequireEdit, RequireEdit, (c, u) =>
            {
                if (UnitInUse(c.S, u.Name))
                    throw new ApiException(409, "The unit is in use.");
            });

        var alarms = api.MapGroup("AlarmMapping");
        alarms.MapSelections(c => c.S.AlarmMappings.Select(r => Lists.Copy<AlarmMappingSummaryModel>(r)), "GenericName");
        alarms.MapList<AlarmMappingListModel, AlarmMappingFilterModel>(c => c.S.AlarmMappings.Select(m =>
            Lists.Copy<AlarmMappingListModel>(m, x => x.CanDelete = !c.S.ReportAlarms.Any(r => r.AlarmId == m.Id))), null, "Code");
        alarms.Get("display", c => Lists.Copy<AlarmMappingDisplayModel>(c.S.AlarmMappings.Get(c.Q<Guid>("id"), "alarm mapping")));
        alarms.Delete("", c =>
        {
            RequireEdit(c);
            var row = c.S.AlarmMappings.Get(c.Q<Guid>("id"), "alarm mapping");
            if (c.S.ReportAlarms.Any(r => r.AlarmId == row.Id))
                throw new ApiException(409, "The alarm mapping is in use by a report alarm.");
            c.S.AlarmMappings.Remove(row.Id);
            return null;
        });

        var alarmConfig = api.MapGroup("ReportAlarmMappingConfig");
        alarmConfig.Get("HasIndexedEvents", c =>
        {
            var m = c.S.AlarmMappings.Get(c.Q<Guid>("alarm"), "alarm mapping");
            return c.S.Events.Any(e => e.Code == m.Code && e.Index == m.Index);
        });
        alarmConfig.Get("CodeAndIndexInUse", c => CodeInUse(c.S, c.Q<int>("code"), c.Q<int>("index"), null));
        alarmConfig.Get("InsertAlarm", c =>
        {
            RequireEdit(c);
            var model = c.Q<AlarmMappingInsertParametersModel>("parameters") ?? throw new ApiException(400, "The alarm mapping is missing.");
            if (CodeInUse(c.S, model.Code, model.Index, null) || string.IsNullOrWhiteSpace(model.GenericName))
                return false;
            c.S.AlarmMappings.Add(SaveAlarm(new AlarmMappingRow { Code = model.Code, Index = model.Index }, model));
            return true;
        });
        alarmConfig.Post("UpdateAlarm", c =>
        {
            var model = c.Body<AlarmMappingUpdateParametersModel>();
            RequireEdit(c);
            var row = c.S.AlarmMappings.Get(model.Id, "alarm mapping");
            if (CodeInUse(c.S, model.Code, model.Index, row.Id))
                throw new ApiException(409, "Code and Index in use.");
            Lists.Required(model.GenericName, "Generic name is required.");
            (row.Code, row.Index) = (model.Code, model.Index);
            SaveAlarm(row, model);
            return null;
        });
        alarmConfig.Get("GetAlarmMappingForEdit", c => Lists.Copy<AlarmMappingEditRetrieveModel>(c.S.AlarmMappings.Get(c.Q<Guid>("id"), "alarm mapping")));

        var settings = api.MapGroup("SettingMapping");
        settings.MapSelections(c => c.S.SettingMappings.Select(r => Lists.Copy<SettingMappingSummaryModel>(r)), "DisplayName");
        settings.MapList<SettingMappingListModel, SettingMappingFilterModel>(c => c.S.SettingMappings.Select(m =>
            Lists.Copy<SettingMappingListModel>(m, x => x.CanDelete = !SettingInUse(c.S, m.Id))), null, "DisplayName");
        settings.Get("display", c =>
        {
            var m = c.S.SettingMappings.Get(c.Q<Guid>("id"), "setting mapping");
            return Lists.Copy<SettingMappingDisplayModel>(m, x => x.SourceSeries = c.S.SeriesSummary(m.SourceSeriesId));
        });
        settings.Delete("", c =>
        {
            RequireEdit(c);
            var row = c.S.SettingMappings.Get(c.Q<Guid>("id"), "setting mapping");
            if (SettingInUse(c.S, row.Id))
                throw new ApiException(409, "The setting mapping is in use by a report setting.");
            c.S.SettingMappings.Remove(row.Id);
            return null;
        });

        var settingConfig = api.MapGroup("ReportSettingMappingConfig");
        settingConfig.Get("HasIndexedEvents", c =>
        {
            var m = c.S.SettingMappings.Get(c.Q<Guid>("setting"), "setting mapping");
            return m.SourceSeriesId is { } id && c.S.Points.Any(p => p.Key.Series == id && p.Value.Count > 0);
        });
        settingConfig.Get("SettingNameInUse", c => NameInUse(c.S, c.Q<string>("settingName"), null));
        settingConfig.Get("InsertSetting", c =>
        {
            RequireEdit(c);
            var model = c.Q<SettingMappingInsertParametersModel>("parameters") ?? throw new ApiException(400, "The setting mapping is missing.");
            if (NameInUse(c.S, model.SettingName, null) || string.IsNullOrWhiteSpace(model.SettingName) || string.IsNullOrWhiteSpace(model.DisplayName))
                return false;
            c.S.SettingMappings.Add(SaveSetting(c.S, new SettingMappingRow { SettingName = model.SettingName.Trim() }, model));
            return true;
        });
        settingConfig.Post("UpdateSetting", c =>
        {
            var model = c.Body<SettingMappingUpdateParametersModel>();
            RequireEdit(c);
            SaveSetting(c.S, c.S.SettingMappings.Get(model.Id, "setting mapping"), model);
            return null;
        });
        settingConfig.Get("GetSettingMappingForEdit", c =>
        {
            var m = c.S.SettingMappings.Get(c.Q<Guid>("id"), "setting mapping");
            return Lists.Copy<SettingMappingEditRetrieveModel>(m, x => x.SourceSeries = c.S.SeriesSummary(m.SourceSeriesId));
        });
    }

    public static void RequireEdit(Ctx c) => c.Me.Require(c.Me.Can.CanEditReportConfiguration, "You may not edit the report configuration.");

    /// <summary>In use while anything shows it or it holds stored values.</summary>
    public static bool SeriesInUse(Store s, Guid id) =>
        s.DataPlotSeries.Any(x => x.SeriesId == id) || s.ReportParameters.Any(x => x.SeriesId == id)
        || s.ReportPlots.Any(p => p.Series.Any(x => x.SeriesId == id)) || s.SettingMappings.Any(m => m.SourceSeriesId == id)
        || s.Points.Any(p => p.Key.Series == id && p.Value.Count > 0);

    private static bool UnitInUse(Store s, string name)
    {
        bool Same(string? units) => string.Equals(units?.Trim(), name, StringComparison.OrdinalIgnoreCase);
        return s.DataSeries.Any(x => Same(x.Units)) || s.ReportParameters.Any(x => Same(x.DisplayUnits))
            || s.ReportPlots.Any(p => p.Series.Any(x => Same(x.DisplayUnits))) || s.SettingMappings.Any(x => Same(x.DisplayUnits));
    }

    private static bool SettingInUse(Store s, Guid id) => s.ReportSettings.Any(r => r.SettingId == id || r.SecondarySettingId == id);

    private static bool CodeInUse(Store s, int code, int index, Guid? except) =>
        s.AlarmMappings.Any(m => m.Code == code && m.Index == index && m.Id != except);

    private static bool NameInUse(Store s, string? name, Guid? except) =>
        !string.IsNullOrWhiteSpace(name) && s.SettingMappings.Any(m => m.Id != except && string.Equals(m.SettingName, name.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>Names need not be unique: the unit form has no way to show a refusal.</summary>
    private static StandardUnitRow SaveUnit(Ctx c, StandardUnitRow row, StandardUnitEditModel model)
    {
        row.Name = Lists.Required(model.Name, "Name is required.");
        return row;
    }

    private static AlarmMappingRow SaveAlarm(AlarmMappingRow row, AlarmMappingInsertParametersModel model)
    {
        row.GenericName = Lists.Required(model.GenericName, "Generic name is required.");
        row.EngineeringName = string.IsNullOrWhiteSpace(model.EngineeringName) ? null : model.EngineeringName.Trim();
        row.Priority = model.Priority;
        return row;
    }

    private static SettingMappingRow SaveSetting(Store s, SettingMappingRow row, SettingMappingInsertParametersModel model)
    {
        row.DisplayName = Lists.Required(model.DisplayName, "Display name is required.");
        row.GroupName = model.GroupName;
        row.SourceSeriesId = model.SourceSeries is { } series && series.Id != Guid.Empty ? s.DataSeries.Get(series.Id, "data series").Id : null;
        row.DisplayUnits = model.DisplayUnits;
        row.DefaultValue = model.DefaultValue;
        return row;
    }
}
