/*
 * Blazor components for alarm screens, each built in code with RenderTreeBuilder and each
 * requiring an authorized user. ClinicalReportAlarmListItem renders one alarm row with its name,
 * an optional Syritec-only pill and an icon-only actions bar, whose primary-action focus follows
 * the pointer. EditorForAlarmMapping lays out the mapping form and locks Code and Index once the
 * mapping has an Id. EditorForAlarmPriority and SummaryForAlarmPriority edit and display a
 * priority, using the lowercased enum name as the CSS class, so both can share styling. TimeList
 * groups occurrence times under date headers in the report's time zone.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Breezer.Web.Shared.Models;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Common.Enums;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Utilities;
using SyriTec.DataViewer.Common.Utilities;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;

namespace SyriTec.DataViewer.Web.UI.Components.Alarm;

[Authorize]
public class ClinicalReportAlarmListItem : ListItem<ClinicalReportAlarmListModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Cascades the current EntityListItem so components inside the row can receive it without
        // a parameter, and renders the row itself through RenderItem as the cascade's child
        // content.
        builder.OpenComponent<CascadingValue<EntityListItem<ClinicalReportAlarmListModel>>>(0);
        builder.AddAttribute(1, "Value", Item);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderItem);
        builder.CloseComponent();
    }

    public ClinicalReportAlarmListItem() { }

    void RenderItem(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "list-item");
        builder.AddAttribute(1, "item-type", default(ListItemMode).ToString().cssformat());
        builder.AddAttribute(2, "has-action", HasClickEvent);
        builder.AddAttribute(3, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOver_Item));
        builder.AddAttribute(4, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseOut_Item));
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));

        builder.OpenComponent<SummaryFor<string>>(6);
        builder.AddAttribute(7, "Value", Item.Model.AlarmName);
        builder.CloseComponent();

        builder.OpenElement(8, "summary-for");
        if (Item.Model.SyritecOnly)
        {
            builder.AddMarkupContent(9, "<syritec-pill>Syritec Only</syritec-pill>");
        }
        builder.CloseElement();

        builder.OpenElement(10, "item-actions-container");
        // Stopping propagation of mouseover and click here keeps events from the actions container
        // from reaching the list-item handlers, so clicking an action does not also fire
        // OnClick_Item.
        builder.AddEventStopPropagationAttribute(11, "onmouseover", true);
        builder.AddEventStopPropagationAttribute(12, "onclick", true);
        builder.OpenComponent<ListItemActions<ClinicalReportAlarmListModel>>(13);
        builder.AddAttribute(14, "Model", Item.Model);
        builder.AddAttribute(15, "IconOnly", true);
        // _focusPrimaryAction is set by OnMouseOver_Item and OnMouseOut_Item. Each event callback
        // re-renders the row, so the new value reaches the actions bar.
        builder.AddAttribute(16, "FocusPrimaryAction", _focusPrimaryAction);
        // Keying on the model instance makes Blazor recreate the actions component, rather than
        // reuse its state, when the row is given a different model object.
        builder.SetKey(Item.Model);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    void OnMouseOver_Item() => _focusPrimaryAction = true;
    void OnMouseOut_Item() => _focusPrimaryAction = false;
}


[Authorize]
public class EditorForAlarmMapping : EditorFor<AlarmMappingEditRetrieveModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "alarm-edit-for-tripple-row");
        // An Id of Guid.Empty marks a mapping that has not been saved yet, and only then are Code
        // and Index editable. For an existing mapping they are still bound but shown disabled,
        // inside a tooltip explaining why.
        if (Value.Id == Guid.Empty)
        {
            builder.AddContent(1, FormFieldFor("Code", FieldEditor(Value.Code, value => Value.Code = value, () => Value.Code)));
            builder.AddContent(2, FormFieldFor("Index", FieldEditor(Value.Index, value => Value.Index = value, () => Value.Index)));
        }
        else
        {
            builder.AddContent(3, WithToolTipFor("Can't edit existing code",
                FormFieldFor("Code", FieldEditor(Value.Code, value => Value.Code = value, () => Value.Code, disabled: true))));
            builder.AddContent(4, WithToolTipFor("Can't edit existing Index",
                FormFieldFor("Index", FieldEditor(Value.Index, value => Value.Index = value, () => Value.Index, disabled: true))));
        }
        // Generic Name shares the triple-row container with Code and Index, while Engineering Name
        // and Priority follow outside it.
        builder.AddContent(5, FormFieldFor("Generic Name", FieldEditor(Value.GenericName, value => Value.GenericName = value, () => Value.GenericName)));
        builder.CloseElement();

        builder.AddContent(6, FormFieldFor("Engineering Name", FieldEditor(Value.EngineeringName, value => Value.EngineeringName = value, () => Value.EngineeringName)));
        builder.AddContent(7, FormFieldFor("Priority", FieldEditor(Value.Priority, value => Value.Priority = value, () => Value.Priority)));
    }

    public EditorForAlarmMapping() { }

    static RenderFragment FormFieldFor(string label, RenderFragment content) => builder =>
    {
        builder.OpenComponent<FormField>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    };

    static RenderFragment WithToolTipFor(string message, RenderFragment content) => builder =>
    {
        builder.OpenComponent<WithToolTip>(0);
        builder.AddAttribute(1, "Message", message);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    };

    /// <summary>
    /// Builds one bound field. The EditorFor receives the current value, a ValueChanged callback
    /// that runs setValue, and the ValueExpression that identifies the field in the edit context.
    /// The ValidationMessage uses the same expression, so that field's messages appear under its
    /// editor. Sequence 1 is emitted only when disabled, which the diff handles because the
    /// sequence numbers stay fixed.
    /// </summary>
    RenderFragment FieldEditor<T>(T value, Action<T> setValue, Expression<Func<T>> valueExpression, bool disabled = false) => builder =>
    {
        builder.OpenComponent<EditorFor<T>>(0);
        if (disabled)
        {
            builder.AddAttribute(1, "Disabled", true);
        }
        builder.AddAttribute(2, "Value", value);
        builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.AddAttribute(4, "ValueExpression", valueExpression);
        builder.CloseComponent();

        builder.OpenComponent<ValidationMessage<T>>(5);
        builder.AddAttribute(6, "For", valueExpression);
        builder.CloseComponent();
    };
}

[Authorize]
public class EditorForAlarmPriority : EditorFor<AlarmPriority>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "editor-for");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "type", "enum");
        // The order of this list sets the display order of the options, Critical first and Low
        // last. A priority not listed here gets no radio option.
        List<AlarmPriority> alarmPriorities = new List<AlarmPriority>
        {
            AlarmPriority.Critical,
            AlarmPriority.High,
            AlarmPriority.Medium,
            AlarmPriority.Low
        };
        foreach (AlarmPriority alarmPriority in alarmPriorities)
        {
            builder.OpenElement(3, "radio-option-container");
            // Uses the lowercased enum name as the class, so High gives "high", the same class
            // SummaryForAlarmPriority puts on its pill.
            builder.AddAttribute(4, "class", alarmPriority.ToString().ToLower());
            builder.OpenComponent<EditorForRadioOption<AlarmPriority>>(5);
            builder.AddAttribute(6, "RadioOption", alarmPriority);
            builder.AddAttribute(7, "Label", alarmPriority.ToString());
            builder.AddAttribute(8, "Value", Value);
            // Every option reads the same current Value and sends a selection to ValueChanged, so
            // all options share one bound priority.
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<AlarmPriority>(this, ValueChanged));
            builder.AddAttribute(10, "Disabled", Disabled);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    public EditorForAlarmPriority() { }
}

[Authorize]
public class TimeList : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "occurances");
        // Starts as null so the first entry always gets a date header. After that, a header is
        // written only when the calendar date changes.
        DateTime? currentDate = null;
        // Each value is converted to the cascaded report time zone before sorting ascending, so
        // grouping uses the local date in that zone. For example, 10:00 and 14:00 on one day and
        // 09:00 the next yield date, time, time, date, time.
        foreach (DateTime dateTime in DateTimes
            .Select(o => o.ToTimeZone(CascadingReportTimeZoneState.TimeZone))
            .ToList()
            .Order())
        {
            if (currentDate != dateTime.Date)
            {
                currentDate = dateTime.Date;
                builder.OpenElement(2, "date");
                builder.AddContent(3, dateTime.ToSyritecStringFormat(true, false));
                builder.CloseElement();
            }
            builder.OpenElement(4, "time");
            builder.AddContent(5, dateTime.ToSyritecStringFormat(false, true));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    [CascadingParameter] public CascadingReportTimeZoneState CascadingReportTimeZoneState { get; set; }
    [Parameter, EditorRequired] public List<DateTime> DateTimes { get; set; }

    public TimeList() { }
}

[Authorize]
public class SummaryForAlarmPriority : SummaryFor<AlarmPriority>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "summary-for-alarm-priority");
        builder.OpenElement(1, "syritec-pill");
        // For Medium this gives class "medium" and the text "Medium".
        builder.AddAttribute(2, "class", Value.ToString().ToLower());
        builder.AddContent(3, Value.ToString());
        builder.CloseElement();
        builder.CloseElement();
    }

    public SummaryForAlarmPriority() { }
}
