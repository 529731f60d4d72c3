/*
 * Lists the report's settings that are marked for the summary, showing each one's current value,
 * previous value and time of last change. A MediaQuery chooses between two layouts at the 767.98px
 * breakpoint. On narrow screens each setting repeats its own Current, Previous and Last Change
 * headers, while on wider screens those headers are written once before all the rows. Both layouts
 * use the same three helper methods for the displayed text. Last-change times are shown in the
 * time zone from the cascaded report time-zone state.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorPro.BlazorSize;
using SyriTec.DataViewer.Common.ClinicalReportDataResultModels;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using SyriTec.DataViewer.Common.Utilities;

namespace SyriTec.DataViewer.Web.UI.Pages.Report;

[Authorize]
public class ClinicalReportSettings : ComponentBase
{
	[CascadingParameter] public ClinicalReportDataResult Data { get; set; }

	[CascadingParameter] public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; }

	/// <summary>
	/// Filters Data.Settings again each time it is enumerated and keeps their original order.
	/// </summary>
	private IEnumerable<ClinicalReportSettingsData> SettingsInSummary => Data.Settings.Where(s => s.IncludeInSummary);
	/// <summary>
	/// Units of exactly "N/A" (case-sensitive) mean no suffix is added. Otherwise the units go in
	/// brackets: name "Rate" with units "bpm" gives "Rate (bpm)". A null Units interpolates as
	/// empty and gives "Rate ()".
	/// </summary>
	private string GetSettingDisplayName(ClinicalReportSettingsData setting)
	{
		if (setting.Units == "N/A")
		{
			return setting.DisplayName;
		}

		return $"{setting.DisplayName} ({setting.Units})";
	}

	/// <summary>
	/// A missing previous value is shown as "N/A".
	/// </summary>
	private string GetPreviousValue(ClinicalReportSettingsData setting)
	{
		return setting.PreviousValue ?? "N/A";
	}

	/// <summary>
	/// A null LastChange is shown as "Default". Otherwise the time is converted to the report time
	/// zone before formatting, so the cascaded time-zone state must be present whenever a listed
	/// setting has a LastChange.
	/// </summary>
	private string GetLastChange(ClinicalReportSettingsData setting)
	{
		return setting.LastChange?.ToTimeZone(CascadingReportTimeZoneState.TimeZone).ToSyritecStringFormat() ?? "Default";
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MediaQuery>(0);
		builder.AddAttribute(1, "Media", "(max-width: 767.98px)");
		builder.AddAttribute(2, "Matched", (RenderFragment)(matched =>
		{
			matched.OpenElement(3, "settings");
			matched.AddAttribute(4, "b-1ifd9dr4tu");
			matched.AddMarkupContent(5, "<h2 b-1ifd9dr4tu>Settings</h2>");
			foreach (ClinicalReportSettingsData setting in SettingsInSummary)
			{
				matched.OpenElement(6, "setting");
				matched.AddAttribute(7, "b-1ifd9dr4tu");
				matched.OpenElement(8, "span");
				// Only the narrow layout adds the title class to the setting's name span.
				matched.AddAttribute(9, "class", "header title");
				matched.AddAttribute(10, "b-1ifd9dr4tu");
				matched.AddContent(11, GetSettingDisplayName(setting));
				matched.CloseElement();
				matched.AddMarkupContent(12, "\r\n\t\t\t\t\t");
				matched.AddMarkupContent(13, "<span class=\"header\" b-1ifd9dr4tu>Current</span>\r\n\t\t\t\t\t");
				matched.AddMarkupContent(14, "<span class=\"header\" b-1ifd9dr4tu>Previous</span>\r\n\t\t\t\t\t");
				matched.AddMarkupContent(15, "<span class=\"header\" b-1ifd9dr4tu>Last Change</span>\r\n\t\t\t\t\t");
				matched.OpenElement(16, "value");
				matched.AddAttribute(17, "b-1ifd9dr4tu");
				matched.AddContent(18, setting.Value);
				matched.CloseElement();
				matched.AddMarkupContent(19, "\r\n\t\t\t\t\t");
				matched.OpenElement(20, "previous");
				matched.AddAttribute(21, "b-1ifd9dr4tu");
				matched.AddContent(22, GetPreviousValue(setting));
				matched.CloseElement();
				matched.AddMarkupContent(23, "\r\n\t\t\t\t\t");
				matched.OpenElement(24, "last-change");
				matched.AddAttribute(25, "b-1ifd9dr4tu");
				matched.AddContent(26, GetLastChange(setting));
				matched.CloseElement();
				matched.CloseElement();
			}
			matched.CloseElement();
		}));
		builder.AddAttribute(27, "Unmatched", (RenderFragment)(unmatched =>
		{
			unmatched.OpenElement(28, "settings");
			unmatched.AddAttribute(29, "b-1ifd9dr4tu");
			// In the wide layout the column headers appear once, ahead of all setting rows.
			unmatched.AddMarkupContent(30, "<h2 b-1ifd9dr4tu>Settings</h2>\r\n\t\t\t");
			unmatched.AddMarkupContent(31, "<span class=\"header\" b-1ifd9dr4tu>Current</span>\r\n\t\t\t");
			unmatched.AddMarkupContent(32, "<span class=\"header\" b-1ifd9dr4tu>Previous</span>\r\n\t\t\t");
			unmatched.AddMarkupContent(33, "<span class=\"header\" b-1ifd9dr4tu>Last Change</span>");
			foreach (ClinicalReportSettingsData setting in SettingsInSummary)
			{
				unmatched.OpenElement(34, "setting");
				unmatched.AddAttribute(35, "b-1ifd9dr4tu");
				unmatched.OpenElement(36, "span");
				unmatched.AddAttribute(37, "class", "header");
				unmatched.AddAttribute(38, "b-1ifd9dr4tu");
				unmatched.AddContent(39, GetSettingDisplayName(setting));
				unmatched.CloseElement();
				unmatched.AddMarkupContent(40, "\r\n\t\t\t\t\t");
				unmatched.OpenElement(41, "value");
				unmatched.AddAttribute(42, "b-1ifd9dr4tu");
				unmatched.AddContent(43, setting.Value);
				unmatched.CloseElement();
				unmatched.AddMarkupContent(44, "\r\n\t\t\t\t\t");
				unmatched.OpenElement(45, "previous");
				unmatched.AddAttribute(46, "b-1ifd9dr4tu");
				unmatched.AddContent(47, GetPreviousValue(setting));
				unmatched.CloseElement();
				unmatched.AddMarkupContent(48, "\r\n\t\t\t\t\t");
				unmatched.OpenElement(49, "last-change");
				unmatched.AddAttribute(50, "b-1ifd9dr4tu");
				unmatched.AddContent(51, GetLastChange(setting));
				unmatched.CloseElement();
				unmatched.CloseElement();
			}
			unmatched.CloseElement();
		}));
		builder.CloseComponent();
	}
}
