/*
 * Shows a modal form for exporting a clinical report, with one or more timeframes, a set of chosen
 * plots and a report type, and downloads one document per timeframe. On initialisation the
 * incoming report model is mapped into an export edit model, and the selected plots are seeded
 * from the initial selection plus every primary plot. An EditContext is built around that model.
 * The cascading time-zone state is shared with other components: picking a zone here updates it,
 * and its change event rebuilds the edit model and EditContext in the new zone. On valid submit
 * the model is mapped to a create model and exported once per timeframe, and the modal closes only
 * after every download has been triggered.
 */
using System.Linq.Expressions;
using Blazored.Modal;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.Forms;
using SyriTec.DataViewer.Web.UI.Components.Report;
using SyriTec.DataViewer.Web.UI.Components.TimeZone;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Mapping;
using Breezer.Web.Shared.Models.Documents;
using Breezer.Web.UI.Services.Documents;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NodaTime;
using FormField = Breezer.Web.UI.Components.Forms.FormField;
using WithToolTip = Breezer.Web.UI.Components.WithToolTip;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportExportModalEditor : ComponentBase, IDisposable
{

    [CascadingParameter] 
    public BlazoredModalInstance ModalInstance { get; set; } = default!;
    [CascadingParameter] 
    public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; } = default!;

    [Parameter]
    [EditorRequired]
    public required ClinicalReportEditModel ClinicalReportEditModel { get; set; }

    [Parameter]
    [EditorRequired]
    public required List<ClinicalReportPlotData> Plots { get; set; }

    [Parameter]
    [EditorRequired]
    public required HashSet<DataPlotModel> InitialSelectedPlots { get; set; }

    [Inject]
    public required BreezerMapper _breezerMapper { private get; init; }
    [Inject]
    public required IClinicalReportExporter _exporter { private get; init; }
    [Inject]
    public required IDateRangeProvider _dateRangeProvider { private get; init; }
    [Inject]
    public required DownloadHelper _downloadHelper { private get; init; }
    
    private ClinicalReportExportEditModel _editModel = null!;
    
    private EditContext? editContext;
    private ValidationMessageStore? messageStore;

    /// <summary>
    /// Shows one of three states, checked in order: the exporting spinner while an export runs, the
    /// loading spinner until initialisation has produced the edit model, and otherwise the form.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "clinical-report-export-modal");
        builder.AddAttribute(1, "b-5t25lszltr");
        // The `_loading` check comes first, so the export spinner still shows while a loaded model
        // exists.
        if (_loading)
        {
            builder.OpenComponent<ModalLoadingSpinner>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(spinnerBuilder =>
                spinnerBuilder.AddMarkupContent(4, "<p b-5t25lszltr>Exporting Patient Report...</p>")));
            builder.CloseComponent();
        }
        else if (_editModel == null)
        {
            builder.OpenComponent<ModalLoadingSpinner>(5);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(spinnerBuilder =>
                spinnerBuilder.AddMarkupContent(7, "<p b-5t25lszltr>Loading...</p>")));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<EditForm>(8);
            builder.AddAttribute(9, "EditContext", editContext);
            // Export runs only when the EditContext validates, so an invalid form never reaches
            // the exporter.
            builder.AddAttribute(10, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, ExportReport));
            builder.AddAttribute(11, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenElement(12, "form-container");
                formBuilder.AddAttribute(13, "b-5t25lszltr");
                formBuilder.AddMarkupContent(14, "<h3 b-5t25lszltr>Timeframes</h3>\r\n                ");

                formBuilder.OpenElement(15, "div");
                formBuilder.AddAttribute(16, "class", "timeframes");
                formBuilder.AddAttribute(17, "b-5t25lszltr");
                formBuilder.OpenComponent<FormField>(18);
                formBuilder.AddAttribute(19, "Label", "Time Zone");
                formBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<SelectForDateTimeZone>(21);
                    // The selector reads the zone from the shared cascading state rather than the
                    // edit model. A selection goes through `OnTimeZoneSelected` and comes back
                    // through the state's change event.
                    fieldBuilder.AddAttribute(22, "Value", CascadingReportTimeZoneState.TimeZone);
                    fieldBuilder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<DateTimeZone>(this, OnTimeZoneSelected));
                    fieldBuilder.CloseComponent();
                }));
                formBuilder.CloseComponent();

                // Each timeframe gets its own duration editor, and its delete callback captures
                // this instance so the right entry is removed from the list.
                foreach (ReportTimeframeEditModel timeframe in _editModel.Timeframes)
                {
                    formBuilder.AddMarkupContent(24, "<hr b-5t25lszltr>");
                    ReportTimeframeEditModel thisTimeframe = timeframe;
                    formBuilder.OpenComponent<EditorForReportDuration>(25);
                    formBuilder.AddAttribute(26, "Compact", true);
                    // Delete is offered only while more than one timeframe exists, so the list
                    // cannot be emptied from the UI.
                    formBuilder.AddAttribute(27, "CanDelete", CanDeleteTimeframe());
                    formBuilder.AddAttribute(28, "OnDelete", (Action)(() => RemoveTimeframe(thisTimeframe)));
                    formBuilder.AddAttribute(29, "ReportTimeFrame", thisTimeframe);
                    formBuilder.AddAttribute(30, "ReportTimeFrameChanged", EventCallback.Factory.Create<ReportTimeframeEditModel>(this, value => thisTimeframe = value));
                    formBuilder.CloseComponent();
                }

                formBuilder.OpenComponent<ValidationMessage<List<ReportTimeframeEditModel>>>(31);
                // Ties validation messages to the timeframe list as a whole rather than to any
                // single timeframe.
                formBuilder.AddAttribute(32, "For", (Expression<Func<List<ReportTimeframeEditModel>>>)(() => _editModel.Timeframes));
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(33, "\r\n                    ");

                formBuilder.OpenElement(34, "button");
                formBuilder.AddAttribute(35, "type", "button");
                formBuilder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTimeframe));
                formBuilder.AddAttribute(37, "b-5t25lszltr");
                formBuilder.AddMarkupContent(38, "<i class=\"fa-solid fa-plus\" b-5t25lszltr></i> Add another timeframe");
                formBuilder.CloseElement();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(39, "\r\n\r\n                ");
                formBuilder.AddMarkupContent(40, "<h3 b-5t25lszltr>What to include?</h3>\r\n                ");

                formBuilder.OpenElement(41, "div");
                formBuilder.AddAttribute(42, "class", "included");
                formBuilder.AddAttribute(43, "b-5t25lszltr");
                formBuilder.OpenComponent<FormField>(44);
                formBuilder.AddAttribute(45, "Label", "Charts");
                formBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenElement(47, "div");
                    fieldBuilder.AddAttribute(48, "class", "toggles");
                    fieldBuilder.AddAttribute(49, "b-5t25lszltr");
                    foreach (ClinicalReportPlotData plot in Plots)
                    {
                        DataPlotModel thisPlot = plot.Plot;
                        // Primary plots are wrapped in a tooltip explaining that they are always
                        // exported. Both branches render the same toggle bound to membership in
                        // the edit model's plot set.
                        if (plot.IsPrimary)
                        {
                            string message = thisPlot.Name + " is always included in exported reports";
                            fieldBuilder.OpenComponent<WithToolTip>(50);
                            fieldBuilder.AddAttribute(51, "Message", message);
                            fieldBuilder.AddAttribute(52, "ChildContent", (RenderFragment)(toolTipBuilder =>
                            {
                                toolTipBuilder.OpenComponent<PlotToggle>(53);
                                toolTipBuilder.AddAttribute(54, "Plot", plot);
                                toolTipBuilder.AddAttribute(55, "Selected", _editModel.Plots.Contains(thisPlot));
                                toolTipBuilder.AddAttribute(56, "SelectedChanged", EventCallback.Factory.Create<bool>(this, (bool selected) => PlotChanged(thisPlot, selected)));
                                toolTipBuilder.CloseComponent();
                            }));
                            fieldBuilder.CloseComponent();
                        }
                        else
                        {
                            fieldBuilder.OpenComponent<PlotToggle>(57);
                            fieldBuilder.AddAttribute(58, "Plot", plot);
                            fieldBuilder.AddAttribute(59, "Selected", _editModel.Plots.Contains(thisPlot));
                            fieldBuilder.AddAttribute(60, "SelectedChanged", EventCallback.Factory.Create<bool>(this, (bool selected) => PlotChanged(thisPlot, selected)));
                            fieldBuilder.CloseComponent();
                        }
                    }
                    fieldBuilder.CloseElement();
                }));
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(61, "\r\n\r\n                    ");

                formBuilder.OpenComponent<FormField>(62);
                formBuilder.AddAttribute(63, "Label", "Report Type");
                formBuilder.AddAttribute(64, "ChildContent", (RenderFragment)(fieldBuilder =>
                {
                    fieldBuilder.OpenComponent<EditorForReportType>(65);
                    fieldBuilder.AddAttribute(66, "Value", _editModel.ReportType);
                    fieldBuilder.AddAttribute(67, "ValueChanged", EventCallback.Factory.Create<ReportType>(this, value => _editModel.ReportType = value));
                    // The value expression lets the editor find its field in the EditContext for
                    // validation state.
                    fieldBuilder.AddAttribute(68, "ValueExpression", (Expression<Func<ReportType>>)(() => _editModel.ReportType));
                    fieldBuilder.CloseComponent();
                }));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.AddMarkupContent(69, "\r\n\r\n                ");
                formBuilder.AddMarkupContent(70, "<button class=\"button confirm\" type=\"submit\" b-5t25lszltr> Run Export <i class=\"fa-solid fa-arrow-right\" b-5t25lszltr></i></button>");
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
    
    /// <summary>
    /// Only updates the shared state. The model conversion happens later, in `OnTimeZoneChanged`,
    /// when the state raises its event.
    /// </summary>
    private void OnTimeZoneSelected(DateTimeZone timeZone)
    {
        CascadingReportTimeZoneState.SetCustomTimeZone(timeZone);
    }
    /// <summary>
    /// The edit model stays null until the mapping completes, so the first renders show the loading
    /// spinner.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _editModel = await _breezerMapper.Map<ClinicalReportEditModel, ClinicalReportExportEditModel>(ClinicalReportEditModel, "");
        // The cascading state is seeded from the mapped model's time-zone state before this
        // component subscribes to its change event below.
        CascadingReportTimeZoneState.SetReportTimeZoneState(_editModel.ReportTimeZoneState, true);
        
        // `ToHashSet` copies the initial selection, so toggling plots here does not alter the
        // caller's set. For example, an initial set of {A} and primary plot B gives {A, B}.
        _editModel.Plots = InitialSelectedPlots.ToHashSet();
        _editModel.Plots.UnionWith(Plots.Where(p => p.IsPrimary).Select(p => p.Plot));

        // The validation handler and message store are attached to this particular EditContext, so
        // both must be recreated whenever the context is replaced.
        this.editContext = new EditContext(_editModel);
        this.editContext.OnValidationRequested += HandleValidationRequested;
        this.messageStore = new ValidationMessageStore(editContext);
        CascadingReportTimeZoneState.TimeZoneChanged += OnTimeZoneChanged;
        StateHasChanged();
    }
    
    private void OnTimeZoneChanged(object? sender, EventArgs e)
    {
        // The EditContext is rebuilt below so it wraps this new instance rather than the old one.
        _editModel = _editModel.ToTimeZone(CascadingReportTimeZoneState.TimeZone, CascadingReportTimeZoneState.PreviousTimeZone);
        // Copies the state's current time-zone settings onto the converted model, so the later
        // export converts from the zone the user now sees.
        _editModel.ReportTimeZoneState = CascadingReportTimeZoneState.ReportTimeZoneState;
        if (editContext != null)
        {
            // Detaches from the old context so the discarded context no longer calls back into
            // this component.
            editContext.OnValidationRequested -= HandleValidationRequested;
        }
        editContext = new EditContext(_editModel);
        editContext.OnValidationRequested += HandleValidationRequested;
        // A message store belongs to one EditContext, so it is recreated for the new context.
        messageStore = new ValidationMessageStore(editContext);
        StateHasChanged();
    }

    /// <summary>
    /// Adds or removes the plot from the set of plots sent to export. Because it is a set,
    /// re-adding an already selected plot has no effect.
    /// </summary>
    private void PlotChanged(DataPlotModel plot, bool selected)
    {
        if (selected)
        {
            _editModel.Plots.Add(plot);
        }
        else
        {
            _editModel.Plots.Remove(plot);
        }
        // Schedules the re-render through the component's dispatcher so the toggle reflects the
        // new membership.
        InvokeAsync(StateHasChanged);
    }

    private void HandleValidationRequested(object? sender, ValidationRequestedEventArgs args)
    {
        // Clears earlier custom messages before each validation pass so stale errors don't linger.
        messageStore?.Clear();
    }

    /// <summary>
    /// The new timeframe copies every edited field of the last one, so the user starts from the
    /// most recent settings. This needs at least one existing timeframe, because `Last` throws on
    /// an empty list.
    /// </summary>
    private void AddTimeframe()
    {
        ReportTimeframeEditModel lastTimeframe = _editModel.Timeframes.Last();
        _editModel.Timeframes.Add(new ReportTimeframeEditModel
        {
            StartAt = lastTimeframe.StartAt,
            EndAt = lastTimeframe.EndAt,
            ReportDuration = lastTimeframe.ReportDuration,
            ReportDateRangeType = lastTimeframe.ReportDateRangeType,
            EditStartTime = lastTimeframe.EditStartTime,
            MinMaxDateRange = lastTimeframe.MinMaxDateRange
        });
        StateHasChanged();
    }

    private void RemoveTimeframe(ReportTimeframeEditModel timeframe)
    {
        // Removal is by reference, so only the captured instance is removed, even if another
        // timeframe has equal values.
        _editModel.Timeframes.Remove(timeframe);
        StateHasChanged();
    }

    private async Task ExportReport(EditContext context)
    {
        // Sets the flag and re-renders first, so the export spinner replaces the form while the
        // awaited exports run.
        _loading = true;
        StateHasChanged();

        try
        {
            ClinicalReportExportCreateModel createModel = await _breezerMapper.Map<ClinicalReportExportEditModel, ClinicalReportExportCreateModel>(_editModel, "");
            // One create model is reused for every timeframe. Only StartAt and EndAt change
            // between iterations, and each export is awaited before the next one overwrites them.
            foreach (ReportTimeframeEditModel timeframe in _editModel.Timeframes)
            {
                // Converts the start from the report's time zone to UTC.
                createModel.StartAt = timeframe.StartAt.ToTimeZone(DateTimeZone.Utc, _editModel.ReportTimeZoneState.TimeZone);
                // The end is derived from the duration rather than from the timeframe's EndAt. For
                // example, a 7-day duration starting at midnight in the report zone ends exactly
                // seven days later.
                createModel.EndAt = createModel.StartAt + timeframe.ReportDuration.ToTimeSpan();
                DocumentDataModel document = await _exporter.Export(createModel);
                await _downloadHelper.TriggerDownload(document);
            }

            // Closed only after every download has been triggered; if an export throws, the modal
            // stays open and _loading is reset below.
            await ModalInstance.CloseAsync();
        }
        finally
        {
            // Runs on success and on failure, so the form reappears if an export throws.
            _loading = false;
            StateHasChanged();
        }
    }
    
    bool _loading = false;

    /// <summary>
    /// Unsubscribes so the shared time-zone state and the EditContext no longer reference this
    /// component after it is removed.
    /// </summary>
    public void Dispose()
    {
        if (editContext != null)
        {
            editContext.OnValidationRequested -= HandleValidationRequested;
        }

        // The null check covers the case where no cascading state was ever supplied.
        if (CascadingReportTimeZoneState != null)
        {
            CascadingReportTimeZoneState.TimeZoneChanged -= OnTimeZoneChanged;
        }
    }

    private bool CanDeleteTimeframe()
    {
        return _editModel.Timeframes.Count > 1;
    }
}
