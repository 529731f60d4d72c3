/*
 * Shows alarm events newest first under a sticky header holding priority toggle buttons and a
 * search bar. The selected priorities and the search text live in _priorityFilter and _keywords.
 * SetupFilteredPriority rebuilds _filteredAlarms from Alarms with them whenever parameters arrive,
 * a priority is toggled or the search text changes. The user context loads asynchronously after
 * parameters are set, and it only decides whether the Internal toggle is offered.
 */
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class AlarmEventList : ComponentBase
{
	[Parameter] public IEnumerable<ClinicalReportAlarmEventModel> Alarms { get; set; } = null!;
    [Inject] private UserContextModelProvider _userContextModelProvider { get; set; } = null!;

    private DataViewerUserContextModel _userContext = null!;
    private string _keywords = "";
	/// <summary>
	/// Every priority, Internal included, starts selected, so the list is unfiltered at first;
	/// users who get no Internal toggle keep Internal events in their list.
	/// </summary>
	private HashSet<AlarmPriority> _priorityFilter = Enum.GetValues<AlarmPriority>().ToHashSet();
    /// <summary>
    /// Materialized list read by BuildRenderTree; it is set in OnParametersSet, which runs before
    /// the first render.
    /// </summary>
    private IEnumerable<ClinicalReportAlarmEventModel> _filteredAlarms;

	/// <summary>
	/// Blazor calls this after the synchronous OnParametersSet and renders again once the await
	/// completes, which is when the Internal toggle can first appear.
	/// </summary>
	protected override async Task OnParametersSetAsync() => _userContext = await _userContextModelProvider.GetAsync();

	protected override void OnParametersSet()
    {
        base.OnParametersSet();

        SetupFilteredPriority();

        StateHasChanged();
    }

    /// <summary>
    /// Flips membership: with the set holding every priority, one click on Internal removes it and
    /// hides those events, and a second click brings them back.
    /// </summary>
    private void TogglePriority(AlarmPriority priority)
    {
        if (_priorityFilter.Contains(priority))
            _priorityFilter.Remove(priority);
        else _priorityFilter.Add(priority);

        SetupFilteredPriority();
        StateHasChanged();
    }

    /// <summary>
    /// Applies the priority filter, then the keywords. The closing ToList evaluates the lazy Where
    /// clauses immediately, so the stored list reflects the filter values of this call. Matching
    /// lowercases both sides, so "abc" finds "ABC alarm", and an empty search matches every name.
    /// </summary>
    private void SetupFilteredPriority()
    {
        _filteredAlarms = Alarms;
        _filteredAlarms = _filteredAlarms.Where(o => _priorityFilter.Contains(o.Alarm.Priority));
        if(_keywords is not null)
            _filteredAlarms = _filteredAlarms.Where(o => o.Alarm.Name.ToLower().Contains(_keywords.ToLower()));

        _filteredAlarms = _filteredAlarms.OrderByDescending(o => o.TimeStamp).ToList();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<StickyHeader>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.OpenElement(2, "alarm-settings");
            headerBuilder.AddAttribute(3, "b-oz04anfyad");
            headerBuilder.OpenElement(4, "alarm-priority-select");
            headerBuilder.AddAttribute(5, "b-oz04anfyad");

            foreach (var priority in Enum.GetValues<AlarmPriority>().Distinct())
            {
                // Users outside Syritec get no toggle for the Internal priority; it also stays
                // hidden until _userContext has loaded.
                if (priority == AlarmPriority.Internal && _userContext?.IsSyritecUser != true)
                    continue;

                headerBuilder.OpenComponent<ToggleButton>(6);
                headerBuilder.AddAttribute(7, "Selected", _priorityFilter.Contains(priority));
                headerBuilder.AddAttribute(8, "SelectedChanged", EventCallback.Factory.Create<bool>(this, () => TogglePriority(priority)));
                headerBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.OpenComponent<AlarmPriorityDisplay>(10);
                    buttonBuilder.AddAttribute(11, "Value", priority);
                    buttonBuilder.CloseComponent();
                }));
                headerBuilder.CloseComponent();
            }

            headerBuilder.CloseElement();
            headerBuilder.AddMarkupContent(12, "\r\n\r\n        ");
            headerBuilder.OpenComponent<SearchBar>(13);
            headerBuilder.AddAttribute(14, "Placeholder", "Search...");
            headerBuilder.AddAttribute(15, "SearchValue", _keywords);
            // The callback is bound to this component, so Blazor re-renders the list after the
            // filter is rebuilt.
            headerBuilder.AddAttribute(16, "SearchValueChanged", EventCallback.Factory.Create<string>(this, value =>
            {
                _keywords = value;
                SetupFilteredPriority();
            }));
            headerBuilder.CloseComponent();
            headerBuilder.CloseElement();
        }));
        builder.CloseComponent();

        if (_filteredAlarms.Any())
        {
            builder.OpenElement(17, "alarm-items");
            builder.AddAttribute(18, "b-oz04anfyad");
            builder.AddMarkupContent(19, "<span class=\"header\" b-oz04anfyad>Timestamp</span>\r\n        ");
            builder.AddMarkupContent(20, "<span class=\"header\" b-oz04anfyad>Priority</span>\r\n        ");
            builder.AddMarkupContent(21, "<span class=\"header\" b-oz04anfyad>Description</span>");

            foreach (var alarmEvent in _filteredAlarms)
            {
                builder.OpenComponent<AlarmEventListItem>(22);
                builder.AddAttribute(23, "Event", alarmEvent);
                builder.CloseComponent();
            }

            builder.CloseElement();
            // Returning here keeps the no-data message out when rows were rendered.
            return;
        }

        builder.AddMarkupContent(24, "<p class=\"no-data\" b-oz04anfyad>No alarms found with the current filter.</p>");
    }
}
