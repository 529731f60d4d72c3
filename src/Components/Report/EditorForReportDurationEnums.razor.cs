/*
 * Renders an editor for a report timeframe: a duration dropdown, a button group for the range
 * type, and a time and date pair for either the start or the end of the range. Every child edit
 * first writes into the shared ReportTimeframeEditModel and then raises ReportTimeFrameChanged
 * with that same instance, so the parent receives the mutated object. When the range type is
 * Latest, changing the duration or the range type recomputes the edited bound from
 * MinMaxDateRange's end date or the current clock, and the date fields are passed Disabled.
 */
using SyriTec.DataViewer.Common;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Pages.Report;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;

namespace SyriTec.DataViewer.Web.UI.Components.Report
{
    [Authorize]
    public class EditorForReportDuration : ComponentBase
    {

        [Parameter] public ReportTimeframeEditModel ReportTimeFrame { get; set; }
        [Parameter] public EventCallback<ReportTimeframeEditModel> ReportTimeFrameChanged { get; set; }

        [Parameter] public Action OnDelete { get; set; }
        [Parameter] public bool CanDelete { get; set; }
        [Parameter] public bool Compact { get; set; }


        [Parameter] public bool DateLoading { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This flag drives the disabled class, the Disabled state of the date fields and the
            // spinner below. ReportTimeFrame is dereferenced without a check, so it must be set
            // before the first render.
            var isLatestRange = ReportTimeFrame.ReportDateRangeType == ReportDateRangeType.Latest;

            builder.OpenElement(0, "editor-for-report-duration");
            builder.AddAttribute(1, "compact", Compact);

            // Both conditions are required: with CanDelete true but OnDelete null, no icon is
            // rendered, so the click callback is never built from a null action.
            if (CanDelete && OnDelete != null)
            {
                builder.OpenElement(2, "i");
                builder.AddAttribute(3, "class", "fa-solid fa-xmark delete");
                builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnDelete));
                builder.CloseElement();
            }

            builder.OpenElement(5, "editor-for-report-duration-enums");

            builder.OpenComponent<FormField>(6);
            builder.AddAttribute(7, "Label", "Timeframe");
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<EditorForEnum<ReportDuration>>(9);
                childBuilder.AddAttribute(10, "Value", ReportTimeFrame.ReportDuration);
                childBuilder.AddAttribute(11, "DisplayType", EnumFieldDisplayType.Dropdown);
                // The order matters: OnReportDurationChanged runs first so that Latest dates are
                // already recomputed when the parent is notified with the same model instance.
                childBuilder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<ReportDuration>(this, value => { OnReportDurationChanged(value); return ReportTimeFrameChanged.InvokeAsync(ReportTimeFrame); }));
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<EditorForEnum<ReportDateRangeType>>(13);
            builder.AddAttribute(14, "DisplayType", EnumFieldDisplayType.Buttons);
            builder.AddAttribute(15, "Value", ReportTimeFrame.ReportDateRangeType);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<ReportDateRangeType>(this, value => { OnReportDateRangeTypeChanged(value); return ReportTimeFrameChanged.InvokeAsync(ReportTimeFrame); }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(17, "editor-for-custom-end-date");
            builder.AddAttribute(18, "class", isLatestRange ? "disabled" : "enabled");

            // Only one bound is editable at a time. The two branches use distinct outer sequences
            // (19/20 versus 21/22), so switching EditStartTime replaces the fields instead of
            // reusing them.
            if (ReportTimeFrame.EditStartTime)
            {
                AddDateField(builder, 19, "Start Time", false, isLatestRange, ReportTimeFrame.StartAt, value => ReportTimeFrame.StartAt = value, () => ReportTimeFrame.StartAt);
                AddDateField(builder, 20, "Start Date", true, isLatestRange, ReportTimeFrame.StartAt, value => ReportTimeFrame.StartAt = value, () => ReportTimeFrame.StartAt);
            }
            else
            {
                AddDateField(builder, 21, "End Time", false, isLatestRange, ReportTimeFrame.EndAt, value => ReportTimeFrame.EndAt = value, () => ReportTimeFrame.EndAt);
                AddDateField(builder, 22, "End Date", true, isLatestRange, ReportTimeFrame.EndAt, value => ReportTimeFrame.EndAt = value, () => ReportTimeFrame.EndAt);
            }

            if (DateLoading && isLatestRange)
            {
                builder.OpenComponent<LoadingSpinner>(23);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each field is wrapped in a region opened at the caller's sequence, which lets the fixed
        /// inner sequences 0 to 9 be reused on every call without clashing. With withDate true only
        /// the date part is shown, and with false only the time part; both pairs write the same
        /// DateTime through setValue.
        /// </summary>
        private void AddDateField(RenderTreeBuilder builder, int sequence, string label, bool withDate, bool disabled, DateTime value, Action<DateTime> setValue, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<FormField>(0);
            builder.AddAttribute(1, "Label", label);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<EditorForDate>(3);
                childBuilder.AddAttribute(4, "WithDate", withDate);
                childBuilder.AddAttribute(5, "WithTime", !withDate);
                childBuilder.AddAttribute(6, "Disabled", disabled);
                childBuilder.AddAttribute(7, "Value", value);
                // Unlike the enum handlers, this calls only setValue and does not call
                // SetDateTime, so a manual date edit is not recomputed before the parent is
                // notified.
                childBuilder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, newValue => { setValue(newValue); return ReportTimeFrameChanged.InvokeAsync(ReportTimeFrame); }));
                childBuilder.AddAttribute(9, "ValueExpression", valueExpression);
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        public void OnReportDateRangeTypeChanged(ReportDateRangeType reportDateRangeType)
        {
            ReportTimeFrame.ReportDateRangeType = reportDateRangeType;
            SetDateTime();
        }

        public void OnReportDurationChanged(ReportDuration reportDuration)
        {
            ReportTimeFrame.ReportDuration = reportDuration;
            SetDateTime();
        }


        /// <summary>
        /// Under any range type other than Latest, this returns at once and leaves the user-entered
        /// dates untouched. The anchor is MinMaxDateRange.EndDate when it is known, and otherwise
        /// local DateTime.Now. For example, with an end of 12:00 and a duration whose ToTimeSpan is
        /// 24 hours, editing the start gives a StartAt of 12:00 the previous day. Editing the end
        /// sets EndAt to 12:00 and does not apply the duration here.
        /// </summary>
        private void SetDateTime()
        {
            if (ReportTimeFrame.ReportDateRangeType != ReportDateRangeType.Latest) return;

            var endDateTimeAt = ReportTimeFrame.MinMaxDateRange == null ? DateTime.Now : ReportTimeFrame.MinMaxDateRange.EndDate;

            if (ReportTimeFrame.EditStartTime)
            {
                ReportTimeFrame.StartAt = endDateTimeAt - ReportTimeFrame.ReportDuration.ToTimeSpan();
            }
            else
            {
                ReportTimeFrame.EndAt = endDateTimeAt;
            }
        }


    }
}
