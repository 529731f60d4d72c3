/*
 * A Blazor report page that gets a clinical report configuration from the user through a modal
 * dialog, then holds the returned edit model and data result for rendering. On initialization it
 * subscribes to time zone changes and report-page nav clicks, then opens the dialog. Each nav
 * click reopens the dialog, seeded with the current model. A time zone change replaces the edit
 * model with a converted copy and re-renders. Visible plots start as the primary plots, and later
 * reloads keep them by id.
 */
using System.Security.Claims;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.UI.Components.Graph;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Web.UI.Utilities;
using Blazored.Modal;
using Blazored.Modal.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public partial class ClinicalReport : ComponentBase, IDisposable
{
    [CascadingParameter]
    public CascadingReportTimeZoneState CascadingReportTimeZoneState { protected get; init; } = default!;

    [Inject]
    public IModalService _modalService { get; init; } = null!;

    [Inject]
    public NavigationManager _navManager { get; init; } = null!;

    [Inject]
    public ReportPageNavLinkClickedService _reportPageNavLinkClickedService { protected get; init; } = null!;

    private ClinicalReportDataResult Data { get; set; } = null!;

    private ClinicalReportEditModel EditModel { get; set; } = null!;

    public HashSet<DataPlotModel> VisiblePlots { get; set; } = new();

    public bool AlarmPlotVisible { get; set; } = true;

    /// <summary>
    /// Union of series ids used by any plot series and by any parameter, with duplicates collapsed
    /// by the hash set. It reads Data, so it is only usable after a report has loaded.
    /// </summary>
    private HashSet<Guid> RequiredSeriesIds
    {
        get
        {
            var plotSeriesIds = Data.Plots.Select(pl => pl.Plot)
                                          .SelectMany(pl => pl.PlotSeries)
                                          .Select(ps => ps.Series.Id);
            var propertyIds = Data.Parameters.Select(o => o.SeriesId);

            return plotSeriesIds.Concat(propertyIds).ToHashSet();
        }
    }

    protected override async Task OnInitializedAsync()
    {
        CascadingReportTimeZoneState.TimeZoneChanged += OnTimeZoneChanged;
        _reportPageNavLinkClickedService.ReportPageClicked += OnReportPageClicked;
        await CreateReport();
    }

    private void OnReportPageClicked(object? sender, EventArgs e)
    {
        // Reopens the report dialog, titled for editing once an edit model exists.
        CreateReport();
    }

    private void OnTimeZoneChanged(object? sender, EventArgs e)
    {
        // EditModel is null until the first dialog returns data, so there is nothing to convert
        // then, but the page still re-renders.
        if (EditModel is not null)
        {
            EditModel = EditModel.ToTimeZone(CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.PreviousTimeZone);
            EditModel.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;
        }

        StateHasChanged();
    }

    private async Task CreateReport()
    {
        // Decides the dialog title; an existing model is passed in so the dialog edits it rather
        // than starting over.
        var isNew = EditModel is null;
        EditModel ??= new ClinicalReportEditModel();

        // pass the current report time zone state to the report configuration
        EditModel.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;

        var parameters = new ModalParameters()
        {
            { "Model", EditModel! },
        };
        var result = await _modalService.Show<ClinicalReportCreateModal>(isNew ? "Create Report" : "Edit Report", parameters).Result;

        // No result data means the previous report, if any, stays as it was.
        if (result.Data is null)
        {
            return;
        }

        (EditModel, Data) = ((ClinicalReportEditModel, ClinicalReportDataResult))result.Data;

        // A cancelled dialog without data leaves the plot selection untouched.
        if (result.Cancelled && Data is null)
        {
            return;
        }

        // The first load shows the primary plots. Later loads keep only those plots whose ids
        // still exist in the new data: visible {A,B} with new plots {B,C} gives {B}.
        if (!VisiblePlots.Any())
        {
            VisiblePlots = Data.Plots.Where(n => n.IsPrimary)
                                     .Select(n => n.Plot)
                                     .ToHashSet();
        }
        else
        {
            var visibleIds = VisiblePlots.Select(p => p.Id);
            VisiblePlots = Data.Plots.Select(p => p.Plot)
                                     .Where(p => visibleIds.Contains(p.Id))
                                     .ToHashSet();
        }

        // Pushes the model's time zone state back to the shared cascading state.
        CascadingReportTimeZoneState.SetReportTimeZoneState(EditModel.ReportTimeZoneState, false);
        await InvokeAsync(StateHasChanged);
    }

    private async Task OpenExportDialog()
    {
        var parameters = new ModalParameters()
        {
            { "ClinicalReportEditModel", EditModel! },
            { "Plots", Data.Plots.ToList() },
            { "InitialSelectedPlots", VisiblePlots },
        };
        await _modalService.Show<ClinicalReportExportModal>("Export Report to PDF", parameters).Result;
    }

    public void Dispose()
    {
        CascadingReportTimeZoneState.TimeZoneChanged -= OnTimeZoneChanged;
        _reportPageNavLinkClickedService.ReportPageClicked -= OnReportPageClicked;
    }
}
