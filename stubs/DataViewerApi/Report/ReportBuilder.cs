// Stand-in for the DataViewer web API server (not part of this repository's product): computes the clinical report from the stored values and events.
using System.Globalization;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;

namespace DataViewerApi;

public static class ReportBuilder
{
    /// <summary>The report's controller: the patient's, or the one given; the caller must see both.</summary>
    public static (ControllerRow Controller, PatientRow? Patient) Resolve(Ctx c, Guid? patientId, Guid? controllerId)
    {
        c.Me.Require(c.Me.Can.CanGenerateReport, "You may not generate reports.");
        if (patientId is { } pid && pid != Guid.Empty)
        {
            var patient = PatientEndpoints.Find(c, pid);
            var id = patient.ControllerId ?? throw new ApiException(400, $"Patient {patient.Identifier} has no controller.");
            return (ControllerEndpoints.Find(c, id), patient);
        }
        if (controllerId is { } cid && cid != Guid.Empty)
        {
            var controller = ControllerEndpoints.Find(c, cid);
            return (controller, c.S.PatientOfController(controller.Id) is { } p && c.Me.SeesPractice(p.PracticeId) ? p : null);
        }
        throw new ApiException(400, "Choose a patient or a controller.");
    }

    public static ClinicalReportDataResult Build(Ctx c, Guid? patientId, Guid? controllerId, DateTime startAt, DateTime endAt)
    {
        var (controller, patient) = Resolve(c, patientId, controllerId);
        var (start, end) = (Api.Utc(startAt), Api.Utc(endAt));
        if (end < start)
            throw new ApiException(400, "The report ends before it starts.");
        var s = c.S;
        return new ClinicalReportDataResult
        {
            StartAt = start,
            EndAt = end,
            PatientData = new ClinicalReportPatientData
            {
                Identifier = patient?.Identifier,
                ControllerId = controller.Id,
                ControllerSerialNumber = controller.SerialNumber,
                ImplantDateInfo = patient is not null ? PatientEndpoints.ImplantDate(s, patient)
                    : new ImplantDateInfoModel { ImplantDateTimeZoneId = s.PracticeSummary(s.PracticeOfController(controller.Id))?.TimeZoneId },
            },
            Parameters = Parameters(s, controller.Id, start, end),
            Settings = ReportConfigEndpoints.Settings(c).OrderBy(r => r.DisplayOrder).Select(r => Setting(s, controller.Id, r, end)).ToList(),
            Plots = ReportConfigEndpoints.Plots(c).OrderBy(p => p.DisplayOrder)
                .Select(p => new ClinicalReportPlotData { Plot = ReportConfigEndpoints.PlotModel(s, p), IsPrimary = p.IsPrimary }).ToList(),
            Alarms = Alarms(c, controller.Id, start, end),
        };
    }

    /// <summary>Mean, min and max of each configured parameter's series in [start, end], rounded to its precision.</summary>
    public static List<ClinicalReportParameterData> Parameters(Store s, Guid controllerId, DateTime start, DateTime end) =>
        s.ReportParameters.OrderBy(p => p.DisplayOrder).Select(p =>
        {
            var series = s.DataSeries.Find(p.SeriesId);
            var values = DataQueries.Window(s.PointsOf(controllerId, p.SeriesId), start, end).Select(x => x.Value).ToList();
            int precision = p.DisplayPrecision ?? series?.Precision ?? 2;
            decimal? Round(decimal? v) => v is { } x ? Math.Round(x, precision, MidpointRounding.AwayFromZero) : null;
            return new ClinicalReportParameterData
            {
                SeriesId = p.SeriesId,
                Name = ReportConfigEndpoints.NameOf(s, p),
                ShortName = p.DisplayShortName ?? series?.ShortName ?? "",
                Units = p.DisplayUnits ?? series?.Units ?? "",
                Precision = precision,
                DisplayClass = p.DisplayClass ?? "",
                DisplayColour = p.DisplayColour ?? "",
                Mean = Round(values.Count > 0 ? values.Average() : null),
                Min = Round(values.Count > 0 ? values.Min() : null),
                Max = Round(values.Count > 0 ? values.Max() : null),
            };
        }).ToList();

    /// <summary>
    /// A setting at the window's end, from its mapping's source series: the last value up to then,
    /// the value before its last change and when that change was. No value yet = the mapping's
    /// default (no previous value, no change). A secondary setting's value follows after " / ".
    /// </summary>
    public static ClinicalReportSettingsData Setting(Store s, Guid controllerId, ReportSettingRow r, DateTime end)
    {
        var mapping = s.SettingMappings.Find(r.SettingId);
        var (value, previous, changed) = History(s, controllerId, mapping, end);
        if (s.SettingMappings.Find(r.SecondarySettingId) is { } second)
            value = $"{value ?? "N/A"} / {History(s, controllerId, second, end).Value ?? "N/A"}";
        var units = mapping?.DisplayUnits ?? s.DataSeries.Find(mapping?.SourceSeriesId)?.Units;
        return new ClinicalReportSettingsData
        {
            DisplayName = ReportConfigEndpoints.NameOf(s, r),
            Value = value,
            PreviousValue = previous,
            LastChange = changed,
            Units = string.IsNullOrWhiteSpace(units) ? "N/A" : units,
            IncludeInSummary = r.IncludeInSummary,
        };
    }

    private static (string? Value, string? Previous, DateTime? Changed) History(Store s, Guid controllerId, SettingMappingRow? mapping, DateTime end)
    {
        if (mapping?.SourceSeriesId is not { } seriesId)
            return (mapping?.DefaultValue, null, null);
        var values = DataQueries.Window(s.PointsOf(controllerId, seriesId), null, end).ToList();
        if (values.Count == 0)
            return (mapping.DefaultValue, null, null);
        for (int i = values.Count - 1; i > 0; i--)
            if (values[i].Value != values[i - 1].Value)
                return (Text(values[^1].Value), Text(values[i - 1].Value), values[i].Time);
        return (Text(values[^1].Value), null, null);
    }

    public static string Text(decimal value) => value.ToString("G29", CultureInfo.InvariantCulture);

    /// <summary>Each configured alarm the caller may see, with the times its (Code, Index) occurred in the window.</summary>
    public static List<ClinicalReportAlarmModel> Alarms(Ctx c, Guid controllerId, DateTime start, DateTime end)
    {
        var events = DataQueries.Events(c.S, controllerId, start, end).ToList();
        return ReportConfigEndpoints.Alarms(c).Select(r => c.S.AlarmMappings.Find(r.AlarmId)).OfType<AlarmMappingRow>()
            .Select(m => new ClinicalReportAlarmModel
            {
                Alarm = new AlarmModel { Name = m.GenericName, Priority = m.Priority },
                Occurances = events.Where(e => e.Code == m.Code && e.Index == m.Index).Select(e => e.Timestamp).ToList(),
            })
            .OrderBy(a => a.Alarm.Name, StringComparer.OrdinalIgnoreCase).ToList();
    }
}
