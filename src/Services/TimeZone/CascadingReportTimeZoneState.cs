/*
 * A Blazor component that holds a report's time zone state and cascades itself to its child
 * content. On initialization it loads the user context, seeds the user zone and subscribes to user
 * context changes; practice zones come from the PracticeTimeZoneId parameter or from a controller.
 * The setters here route through CheckForTimeZoneChange, which raises TimeZoneChanged and records
 * PreviousTimeZone only when the effective zone differs afterwards.
 */
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.ApiClient;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using NodaTime;
using NodaTime.TimeZones;
using System;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Services.TimeZone;

/// <summary>
/// Provides time zone information for reports that is cascaded down to reports.
/// </summary>
[Authorize]
public class CascadingReportTimeZoneState : ComponentBase, IDisposable
{
    /// <summary>
    /// Set once initialization has created ReportTimeZoneState; until then BuildRenderTree renders
    /// no ChildContent.
    /// </summary>
    private bool _loaded;

    [Inject]
    internal UserContextModelProvider _userContextModelProvider { private get; init; } = null!;
    [Inject]
    public IImplantDateWebService _implantDateWebService { private get; init; } = null!;

    [Parameter]
    public RenderFragment ChildContent { get; set; } = null!;

    [Parameter]
    public string? PracticeTimeZoneId { get; set; }

    public ReportTimeZoneState ReportTimeZoneState { get; set; } = null!;
    public DateTimeZone PreviousTimeZone { get; private set; } = DateTimeZone.Utc;
    /// <summary>
    /// Falls back to UTC while the state is still null, but ImplantDate and ImplantDateTimeZone
    /// dereference the state directly and throw if read before initialization.
    /// </summary>
    public DateTimeZone TimeZone => ReportTimeZoneState?.TimeZone ?? DateTimeZone.Utc;

    public DateTime? ImplantDate => ReportTimeZoneState.ImplantDate;

    public DateTimeZone ImplantDateTimeZone => ReportTimeZoneState.ImplantDateTimeZone;

    public event EventHandler? TimeZoneChanged;

    protected override async Task OnInitializedAsync()
    {
        var user = await _userContextModelProvider.GetAsync();
        ReportTimeZoneState = new ReportTimeZoneState
            {
                UserTimeZone = SyritecTimeZoneProvider.GetTimeZoneFor(user.TimeZoneId),
            };

        _userContextModelProvider.UserContextChanged += UserContextChanged;
        _loaded = true;
        StateHasChanged();
    }

    /// <summary>
    /// Blazor runs this after OnInitializedAsync completes, so ReportTimeZoneState already exists
    /// here.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (PracticeTimeZoneId != null)
        {
            // An unknown id yields null, which is still stored as the practice zone, so the
            // effective zone falls back to the user zone or UTC.
            var tz = DateTimeZoneProviders.Tzdb.GetZoneOrNull(PracticeTimeZoneId);
            SetPracticeTimeZone(tz);
        }
    }

    /// <summary>
    /// Copies each field into the existing state object instead of replacing it, so anyone holding
    /// ReportTimeZoneState sees the new values; with notify false, no event fires even if the
    /// effective zone changes.
    /// </summary>
    public void SetReportTimeZoneState(ReportTimeZoneState reportTimeZoneState, bool notify = true)
    {
        void Update()
        {
            ReportTimeZoneState.CustomTimeZone = reportTimeZoneState.CustomTimeZone;
            ReportTimeZoneState.PracticeTimeZone = reportTimeZoneState.PracticeTimeZone;
            ReportTimeZoneState.UserTimeZone = reportTimeZoneState.UserTimeZone;
            ReportTimeZoneState.ImplantDate = reportTimeZoneState.ImplantDate;
        }

        if (notify)
        {
            CheckForTimeZoneChange(Update);
        }
        else
        {
            Update();
        }
    }

    public void SetCustomTimeZone(DateTimeZone customTimeZone)
    {
        CheckForTimeZoneChange(() => ReportTimeZoneState.CustomTimeZone = customTimeZone);
    }

    public void SetPracticeTimeZone(DateTimeZone practiceTimeZone)
    {
        CheckForTimeZoneChange(() =>
                               {
                                   ReportTimeZoneState.PracticeTimeZone = practiceTimeZone;
                               });
    }

    /// <summary>
    /// The implant date is set outside CheckForTimeZoneChange, so changing it alone never raises
    /// TimeZoneChanged.
    /// </summary>
    public async Task SetTimeZonesForController(ControllerModel controller)
    {
        ReportTimeZoneState.ImplantDate = (await _implantDateWebService.GetImplantDateForController(controller.Id)).ImplantDate;

        var timezone = SyritecTimeZoneProvider.GetTimeZoneFor(controller?.AssignedPractice?.TimeZoneId);

        SetPracticeTimeZone(timezone);
    }

    private void UserContextChanged(object? sender, DataViewerUserContextModel model)
    {
        UpdateUserTime(model);
    }

    private void UpdateUserTime(DataViewerUserContextModel model)
    {
        // A null TimeZoneId clears the user zone without calling the provider.
        var newUserTimeZone = model.TimeZoneId == null ? null : SyritecTimeZoneProvider.GetTimeZoneFor(model.TimeZoneId);
        CheckForTimeZoneChange(() => ReportTimeZoneState.UserTimeZone = newUserTimeZone);
    }

    /// <summary>
    /// Example: with custom and practice null and the user zone Europe/London, setting custom to
    /// UTC changes TimeZone, so PreviousTimeZone becomes London and the event fires; an update
    /// leaving TimeZone unchanged fires nothing.
    /// </summary>
    private void CheckForTimeZoneChange(Action update)
    {
        var previousTimezone = TimeZone;
        update();
        if (previousTimezone != TimeZone)
        {
            PreviousTimeZone = previousTimezone;
            TimeZoneChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Removes the handler so the user context provider stops calling into a disposed component.
    /// </summary>
    public void Dispose()
    {
        if (_userContextModelProvider != null)
        {
            _userContextModelProvider.UserContextChanged -= UserContextChanged;
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Cascades the component itself rather than the state object, so descendants can call its
        // setters and subscribe to TimeZoneChanged.
        __builder.OpenComponent<CascadingValue<CascadingReportTimeZoneState>>(0);
        __builder.AddAttribute(1, "Value", this);
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) =>
        {
            if (_loaded)
            {
                __builder2.AddContent(3, ChildContent);
            }
        }
        ));
        __builder.CloseComponent();
    }
}
