// Stand-in for the DataViewer web API server (not part of this repository's product): renders a clinical report window as a PDF.
using System.Globalization;
using System.Text.RegularExpressions;
using NodaTime;
using SyriTec.DataViewer.Common.BulkDataResultModels;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;

namespace DataViewerApi;

/// <summary>
/// One PDF per call: title; patient, controller, zone, window and implant date; the parameter
/// table; the settings (Simple: those in the summary, current value; Advanced: all, with previous
/// value and last change); each chosen plot (primary plots always) as a line chart of its series'
/// bucket means with each series' min, mean and max; the alarms (Simple: counts; Advanced: also
/// each occurrence). Times are shown in the requested time zone.
/// </summary>
public static partial class ReportPdf
{
    private const float Left = PdfWriter.Margin, Right = PdfWriter.Width - PdfWriter.Margin;

    public static ApiFile Render(Ctx c, ClinicalReportExportCreateModel m)
    {
        var data = ReportBuilder.Build(c, m.PatientId, m.ControllerId, m.StartAt, m.EndAt);
        var zone = SyritecTimeZoneProvider.GetTimeZoneFor(m.TimeZoneId) ?? DateTimeZone.Utc;
        string When(DateTime utc) => utc.ToTimeZone(zone).ToSyritecStringFormat(zone, false, false);
        bool advanced = m.ReportType == ReportType.Advanced;
        var pdf = new PdfWriter();

        pdf.Line("Patient Report", 18, bold: true);
        pdf.Line($"{m.ReportType} report, created {When(c.Now)}", 8);
        pdf.Y += 6;
        var patient = data.PatientData;
        var implant = patient.ImplantDateInfo?.ImplantDate is { } date
            ? date.ToSyritecStringFormat(dateOnly: true) + (patient.ImplantDateInfo.ImplantDateTimeZoneId is { } z ? $" ({z})" : "") : "Unassigned";
        Table(pdf, ["", ""], [120, 360], [
            ["Patient ID", patient.Identifier ?? "-"], ["Controller", patient.ControllerSerialNumber ?? "-"], ["Time Zone", zone.Id],
            ["From", When(data.StartAt)], ["To", When(data.EndAt)], ["Implant Date", implant],
        ], header: false);

        Heading(pdf, "Parameters");
        if (data.Parameters.Count == 0)
            pdf.Line("No parameters are configured.", 9);
        else
            Table(pdf, ["Parameter", "Mean", "Min", "Max", "Units"], [190, 80, 80, 80, 85],
                data.Parameters.Select(p => new[] { p.Name, Num(p.Mean, p.Precision), Num(p.Min, p.Precision), Num(p.Max, p.Precision), Plain(p.Units) }));

        Heading(pdf, "Settings");
        var settings = data.Settings.Where(x => advanced || x.IncludeInSummary).ToList();
        if (settings.Count == 0)
            pdf.Line("No settings are configured.", 9);
        else if (advanced)
            Table(pdf, ["Setting", "Current", "Previous", "Last Change", "Units"], [150, 90, 90, 125, 60],
                settings.Select(x => new[] { x.DisplayName, x.Value ?? "-", x.PreviousValue ?? "N/A", x.LastChange is { } t ? When(t) : "Default", Plain(x.Units) }));
        else
            Table(pdf, ["Setting", "Current", "Units"], [250, 150, 115], settings.Select(x => new[] { x.DisplayName, x.Value ?? "-", Plain(x.Units) }));

        var step = DataQueries.Step(data.StartAt, data.EndAt);
        foreach (var plot in data.Plots.Where(p => p.IsPrimary || (m.PlotIds ?? new()).Contains(p.Plot.Id)))
            Chart(pdf, c.S, data, plot.Plot, step, zone, advanced);

        Heading(pdf, "Alarms");
        var alarms = data.Alarms.Where(a => a.Occurances.Count > 0).ToList();
        if (alarms.Count == 0)
            pdf.Line("No configured alarm occurred in this window.", 9);
        else
            Table(pdf, ["Alarm", "Priority", "Count"], [250, 150, 115],
                alarms.Select(a => new[] { a.Alarm.Name, a.Alarm.Priority.GetPriorityString(), a.Occurances.Count.ToString(CultureInfo.InvariantCulture) }));
        if (advanced && alarms.Count > 0)
        {
            pdf.Y += 6;
            Table(pdf, ["Time", "Alarm"], [180, 335], alarms.SelectMany(a => a.Occurances.Select(t => (t, a.Alarm.Name)))
                .OrderBy(x => x.t).Select(x => new[] { When(x.t), x.Name }));
        }

        var name = Regex.Replace($"Report_{patient.Identifier ?? patient.ControllerSerialNumber}_{data.StartAt.ToTimeZone(zone):yyyyMMdd-HHmm}_{data.EndAt.ToTimeZone(zone):yyyyMMdd-HHmm}", @"[^\w\-]", "_");
        return new ApiFile(pdf.Save(), "application/pdf", name + ".pdf");
    }

    private static void Heading(PdfWriter pdf, string text)
    {
        pdf.Need(60);
        pdf.Y += 8;
        pdf.Line(text, 13, bold: true);
    }

    private static void Table(PdfWriter pdf, string[] headings, float[] widths, IEnumerable<string[]> rows, bool header = true)
    {
        void Row(string[] cells, bool bold)
        {
            pdf.Need(14);
            pdf.Y += 11;
            float x = Left;
            for (int i = 0; i < cells.Length; i++)
            {
                var text = cells[i] ?? "";
                int fit = (int)(widths[i] / (9 * 0.52f)) - 1;
                pdf.Text(x, pdf.Y, text.Length > fit ? text[..Math.Max(1, fit - 1)] + "." : text, 9, bold);
                x += widths[i];
            }
            pdf.Y += 3;
            if (bold)
                pdf.Rule(Left, pdf.Y, Left + widths.Sum(), pdf.Y);
        }

        if (header)
            Row(headings, true);
        foreach (var row in rows)
            Row(row, false);
    }

    private static void Chart(PdfWriter pdf, Store s, ClinicalReportDataResult data, DataPlotModel plot, TimeSpan step, DateTimeZone zone, bool advanced)
    {
        Heading(pdf, plot.Name);
        var series = plot.PlotSeries.Select(x => (Model: x, Buckets: DataQueries.Buckets(
            DataQueries.Window(s.PointsOf(data.PatientData.ControllerId, x.Series?.Id ?? Guid.Empty), data.StartAt, data.EndAt), step).ToList())).ToList();
        pdf.Need(190 + 14 * series.Count);
        float top = pdf.Y + 6, height = 150, left = Left + 50, width = Right - left;
        double span = Math.Max(1, (data.EndAt - data.StartAt).Ticks);
        float X(DateTime t) => left + (float)((t - data.StartAt).Ticks / span) * width;
        // Each series is scaled to its own range (series of one plot may differ by orders of
        // magnitude); the value axis is labelled when the plot has one series.
        (decimal Min, decimal Max) Scale(List<TrendDataPoint> b)
        {
            decimal min = b.Count > 0 ? b.Min(x => x.Min!.Value) : 0, max = b.Count > 0 ? b.Max(x => x.Max!.Value) : 1, pad = (max - min) / 20;
            return max == min ? (min - 1, max + 1) : (min - pad, max + pad);
        }
        float Y(decimal v, (decimal Min, decimal Max) scale) => top + height - (float)((v - scale.Min) / (scale.Max - scale.Min)) * height;

        pdf.Stroke([(left, top), (left + width, top), (left + width, top + height), (left, top + height), (left, top)], width: 0.8f);
        for (int i = 0; i <= 4; i++)
        {
            float y = top + height * i / 4;
            if (i is > 0 and < 4)
                pdf.Rule(left, y, left + width, y, 0.2f, (0.8f, 0.8f, 0.8f));
            if (series.Count == 1)
            {
                var scale = Scale(series[0].Buckets);
                pdf.Text(Left, y + 3, (scale.Max - (scale.Max - scale.Min) * i / 4).ToString("G4", CultureInfo.InvariantCulture), 7);
            }
            var time = data.StartAt + (data.EndAt - data.StartAt) * i / 4;
            pdf.Text(Math.Min(X(time) - 20, Right - 45), top + height + 10, time.ToTimeZone(zone).ToString("dd MMM HH:mm", CultureInfo.InvariantCulture), 7);
        }

        foreach (var (model, buckets) in series)
        {
            var color = model.Color.GetThemedColor(Theme.Light);
            var rgb = (color.R / 255f, color.G / 255f, color.B / 255f);
            var scale = Scale(buckets);
            // A line breaks where the data has a gap of over three times its usual spacing.
            var gaps = buckets.Skip(1).Select((b, i) => b.EventDate - buckets[i].EventDate).Order().ToList();
            var gap = 3 * (gaps.Count > 0 && gaps[gaps.Count / 2] > step ? gaps[gaps.Count / 2] : step);
            var segments = new List<List<(float X, float Y)>> { new() };
            for (int i = 0; i < buckets.Count; i++)
            {
                if (i > 0 && buckets[i].EventDate - buckets[i - 1].EventDate > gap)
                    segments.Add(new());
                segments[^1].Add((X(buckets[i].EventDate + step / 2), Y(buckets[i].Mean!.Value, scale)));
            }
            foreach (var line in segments.Where(l => l.Count > 0))
                pdf.Stroke(line.Count == 1 ? [(line[0].X - 1.5f, line[0].Y), (line[0].X + 1.5f, line[0].Y)] : line, rgb, 1.2f);
        }

        pdf.Y = top + height + 16;
        foreach (var (model, buckets) in series)
        {
            var color = model.Color.GetThemedColor(Theme.Light);
            pdf.Y += 11;
            pdf.Rule(Left, pdf.Y - 3, Left + 14, pdf.Y - 3, 2f, (color.R / 255f, color.G / 255f, color.B / 255f));
            var figures = buckets.Count == 0 ? "no data" : advanced
                ? $"min {Num(buckets.Min(b => b.Min), model.Precision)}, mean {Num(buckets.Sum(b => b.Mean * b.Weight) / buckets.Sum(b => b.Weight), model.Precision)}, max {Num(buckets.Max(b => b.Max), model.Precision)} ({buckets.Sum(b => b.Weight)} values)"
                : $"mean {Num(buckets.Sum(b => b.Mean * b.Weight) / buckets.Sum(b => b.Weight), model.Precision)}";
            pdf.Text(Left + 20, pdf.Y, $"{model.Name}: {figures}", 8);
            pdf.Y += 3;
        }
    }

    private static string Num(decimal? value, int precision) =>
        value is { } v ? Math.Round(v, Math.Clamp(precision, 0, 10), MidpointRounding.AwayFromZero).ToString("F" + Math.Clamp(precision, 0, 10), CultureInfo.InvariantCulture) : "-";

    [GeneratedRegex("<[^>]*>")]
    private static partial Regex Tag();

    /// <summary>Units as plain text: superscript 1–3 kept as Latin-1 characters, other markup dropped.</summary>
    private static string Plain(string? units) =>
        Tag().Replace((units ?? "").Replace("<sup>1</sup>", "\u00b9").Replace("<sup>2</sup>", "\u00b2").Replace("<sup>3</sup>", "\u00b3"), "");
}
