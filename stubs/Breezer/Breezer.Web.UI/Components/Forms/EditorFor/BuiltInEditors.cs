// Stand-in for Breezer.Web.UI (not served here): the built-in editors for bool, dates, enums and radio options.
using System.Globalization;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Components.Forms.EditorFor;

public enum EnumFieldDisplayType
{
    Select,
    Dropdown,
    Buttons
}

public enum BoolFieldDisplayType
{
    Toggle,
    Checkbox
}

/// <summary>A switch (or plain checkbox) for a bool.</summary>
public class EditorForBool : EditorFor<bool>
{
    [Parameter] public string Id { get; set; }

    [Parameter] public BoolFieldDisplayType DisplayType { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        var id = Id ?? _inputId;
        builder.OpenElement(0, "editor-for-bool");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "display-type", DisplayType.ToString().ToLowerInvariant());
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "checkbox");
        builder.AddAttribute(5, "id", id);
        builder.AddAttribute(6, "checked", Value);
        builder.AddAttribute(7, "disabled", Disabled);
        builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleValueChanged(e.Value is true || e.Value is "true" || e.Value is "on")));
        builder.CloseElement();
        builder.OpenElement(9, "label");
        builder.AddAttribute(10, "for", id);
        builder.AddAttribute(11, "class", "toggle");
        builder.CloseElement();
        builder.CloseElement();
    }
}

/// <summary>Shared rendering of the date editors: a date, time or date-and-time input.</summary>
internal static class DateInput
{
    public static void Render(RenderTreeBuilder builder, ComponentBase owner, string element, string css, string id, bool withDate, bool withTime,
        DateTime? value, bool disabled, Func<DateTime?, Task> changed)
    {
        if (!withDate && !withTime)
            withDate = withTime = true;
        var (type, format) = withDate && withTime ? ("datetime-local", "yyyy-MM-ddTHH:mm") : withDate ? ("date", "yyyy-MM-dd") : ("time", "HH:mm");
        builder.OpenElement(0, element);
        builder.AddAttribute(1, "class", css);
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", type);
        builder.AddAttribute(4, "id", id);
        builder.AddAttribute(5, "value", value?.ToString(format, CultureInfo.InvariantCulture));
        builder.AddAttribute(6, "disabled", disabled);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(owner, e =>
        {
            var text = e.Value?.ToString();
            if (string.IsNullOrEmpty(text))
                return changed(null);
            if (!withDate && TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time))
                return changed((value?.Date ?? DateTime.Today) + time);
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                return Task.CompletedTask;
            if (!withTime && value != null)
                parsed += value.Value.TimeOfDay;
            return changed(DateTime.SpecifyKind(parsed, value?.Kind ?? DateTimeKind.Unspecified));
        }));
        builder.CloseElement();
        builder.CloseElement();
    }
}

public class EditorForDate : EditorFor<DateTime>
{
    [Parameter] public bool WithDate { get; set; }

    [Parameter] public bool WithTime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            DateInput.Render(builder, this, "editor-for-date", CssClass, _inputId, WithDate, WithTime, Value, Disabled,
                v => v == null ? Task.CompletedTask : HandleValueChanged(v.Value));
    }
}

public class EditorForNullableDate : EditorFor<DateTime?>
{
    [Parameter] public bool WithDate { get; set; }

    [Parameter] public bool WithTime { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!RenderOverride(builder))
            DateInput.Render(builder, this, "editor-for-date", CssClass, _inputId, WithDate, WithTime, Value, Disabled, HandleValueChanged);
    }
}

/// <summary>Edits an enum (or nullable enum) as a select, a drop-down or a row of buttons; a nullable enum can be cleared.</summary>
public class EditorForEnum<TEnum> : EditorFor<TEnum>
{
    private static readonly Type EnumType = Nullable.GetUnderlyingType(typeof(TEnum)) ?? typeof(TEnum);
    private static readonly bool IsNullable = Nullable.GetUnderlyingType(typeof(TEnum)) != null;

    [Parameter] public EnumFieldDisplayType DisplayType { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        var values = Enum.GetValues(EnumType).Cast<object>().ToList();
        builder.OpenElement(0, "editor-for-enum");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "display-type", DisplayType.ToString().ToLowerInvariant());
        if (DisplayType == EnumFieldDisplayType.Buttons)
        {
            foreach (var value in values)
            {
                builder.OpenElement(3, "button");
                builder.AddAttribute(4, "type", "button");
                builder.AddAttribute(5, "class", Equals(value, Value) ? "selected" : null);
                builder.AddAttribute(6, "disabled", Disabled);
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleValueChanged((TEnum)value)));
                builder.AddContent(8, ModelReflection.EnumText(value));
                builder.CloseElement();
            }
        }
        else
        {
            builder.OpenElement(9, "select");
            builder.AddAttribute(10, "id", _inputId);
            builder.AddAttribute(11, "disabled", Disabled);
            builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                HandleValueChanged(e.Value is string { Length: > 0 } s ? (TEnum)Enum.Parse(EnumType, s) : default)));
            if (IsNullable || Value == null)
            {
                builder.OpenElement(13, "option");
                builder.AddAttribute(14, "value", "");
                builder.CloseElement();
            }
            foreach (var value in values)
            {
                builder.OpenElement(15, "option");
                builder.AddAttribute(16, "value", value.ToString());
                builder.AddAttribute(17, "selected", Equals(value, Value));
                builder.AddContent(18, ModelReflection.EnumText(value));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}

/// <summary>One radio button, checked while Value equals RadioOption.</summary>
public class EditorForRadioOption<TValue> : EditorFor<TValue>
{
    private static int _counter;
    private readonly string _id = "radio-" + Interlocked.Increment(ref _counter);

    [Parameter] public TValue RadioOption { get; set; }

    [Parameter] public string Label { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "radio-option");
        builder.OpenElement(1, "input");
        builder.AddAttribute(2, "type", "radio");
        builder.AddAttribute(3, "id", _id);
        builder.AddAttribute(4, "name", FormFieldContext?.Id ?? typeof(TValue).Name);
        builder.AddAttribute(5, "checked", Equals(Value, RadioOption));
        builder.AddAttribute(6, "disabled", Disabled);
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => HandleValueChanged(RadioOption)));
        builder.CloseElement();
        builder.OpenElement(8, "label");
        builder.AddAttribute(9, "for", _id);
        builder.AddContent(10, Label);
        builder.CloseElement();
        builder.CloseElement();
    }
}
