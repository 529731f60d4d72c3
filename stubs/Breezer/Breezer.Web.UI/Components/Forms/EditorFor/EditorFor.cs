// Stand-in for Breezer.Web.UI (not served here): the editor of a value of any type — an application subclass for the type if there is one, else a built-in.
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.Components.Forms.EntitySelect;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Components.Forms.EditorFor;

/// <summary>
/// Edits <typeparamref name="TValue"/>. A probed, non-[ExplicitOnly] application subclass closed over the type is
/// rendered in its place; otherwise: text for strings, a switch for bool, number input, date editors, enum select,
/// an entity picker for models that have an ISelectModelService (but not for the form's own model), a list editor for
/// lists of enum values or of such models, and one labelled editor per property for other models.
/// </summary>
public class EditorFor<TValue> : BreezerComponentBase
{
    private static readonly Type ValueType = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
    private static readonly Type ListItemType = ValueType.IsGenericType && ValueType.GetGenericTypeDefinition() == typeof(List<>) ? ValueType.GetGenericArguments()[0] : null;
    private static int _counter;
    private FormFieldContext _formField;
    private string _cssClass;

    protected string _inputId = "editor-" + Interlocked.Increment(ref _counter);

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TValue Value { get; set; }

    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }

    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }

    /// <summary>Same as <see cref="ValueExpression"/>, for callers that name it so.</summary>
    [Parameter] public Expression<Func<TValue>> Expression { get; set; }

    [Parameter] public bool Disabled { get; set; }

    /// <summary>The css classes given, plus the field's validation state ("modified", "invalid").</summary>
#pragma warning disable BL0007 // the getter adds the validation state
    [Parameter]
    public string CssClass
    {
        get => string.Join(' ', new[] { _cssClass, FieldCssClass() }.Where(c => !string.IsNullOrEmpty(c)));
        set => _cssClass = value;
    }
#pragma warning restore BL0007

    [CascadingParameter]
    public FormFieldContext FormFieldContext
    {
        get => _formField;
        set { _formField = value; if (value?.Id != null) _inputId = value.Id; }
    }

    [CascadingParameter] public EditContext CascadedEditContext { get; set; }

    /// <summary>The label of the surrounding FormField.</summary>
    public string FormFieldLabel => _formField?.Label;

    protected bool IsFilterField => _formField?.IsFilter == true;

    /// <summary>Sets the value, tells the owner and tells the form the field changed.</summary>
    protected async Task HandleValueChanged(TValue value)
    {
        Value = value;
        await ValueChanged.InvokeAsync(value);
        if (CascadedEditContext != null && Field() is { } field)
            CascadedEditContext.NotifyFieldChanged(field);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        if (ValueType == typeof(string))
            RenderInput(builder, "text", "editor-for-string", Value as string, text => (TValue)(object)text);
        else if (ValueType == typeof(bool) && ValueType == typeof(TValue))
            RenderComponent(builder, typeof(EditorForBool));
        else if (ValueType == typeof(bool))
            RenderSelect(builder, [(object)true, false]);
        else if (ValueType.IsEnum)
            RenderComponent(builder, typeof(EditorForEnum<>).MakeGenericType(typeof(TValue)));
        else if (ValueType == typeof(DateTime))
            RenderComponent(builder, ValueType == typeof(TValue) ? typeof(EditorForDate) : typeof(EditorForNullableDate));
        else if (ModelReflection.IsNumber(ValueType))
            RenderInput(builder, "number", "editor-for-number", Convert.ToString(Value, CultureInfo.InvariantCulture), ParseOrKeep);
        else if (ModelReflection.IsSimple(ValueType))
            RenderInput(builder, "text", "editor-for-text", Convert.ToString(Value, CultureInfo.InvariantCulture), ParseOrKeep);
        else if (Services.GetService(typeof(ISelectModelService<TValue>)) != null && (Value is null || !ReferenceEquals(Value, CascadedEditContext?.Model)))
            RenderEntitySelect(builder);
        else if (ListItemType != null && (ListItemType.IsEnum || Services.GetService(typeof(ISelectModelService<>).MakeGenericType(ListItemType)) != null))
            typeof(EditorFor<TValue>).GetMethod(nameof(RenderList), BindingFlags.NonPublic | BindingFlags.Instance)!.MakeGenericMethod(ListItemType).Invoke(this, [builder]);
        else if (!typeof(System.Collections.IEnumerable).IsAssignableFrom(ValueType))
            RenderModel(builder);
    }

    /// <summary>A list of enum values or entities: each chosen one as a button that removes it, then a picker that adds one.</summary>
    private void RenderList<T>(RenderTreeBuilder builder)
    {
        var items = Value as List<T> ?? new List<T>();
        static object Key(T item) => item?.GetType().GetProperty("Id")?.GetValue(item) ?? item;
        Task Set(IEnumerable<T> list) => HandleValueChanged((TValue)(object)list.ToList());
        Task Add(T item) => item == null || items.Any(i => Equals(Key(i), Key(item))) ? Task.CompletedTask : Set(items.Append(item));
        builder.OpenElement(0, "editor-for-list");
        builder.AddAttribute(1, "class", CssClass);
        foreach (var item in items)
        {
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "disabled", Disabled);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Set(items.Where(i => !Equals(Key(i), Key(item))))));
            builder.AddContent(6, (typeof(T).IsEnum ? ModelReflection.EnumText(item) : ModelReflection.DisplayText(item)) + " \u00d7");
            builder.CloseElement();
        }
        if (typeof(T).IsEnum)
        {
            builder.OpenElement(7, "select");
            builder.AddAttribute(8, "id", _inputId);
            builder.AddAttribute(9, "disabled", Disabled);
            builder.AddAttribute(10, "value", "");
            builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                e.Value is string { Length: > 0 } v ? Add((T)Enum.Parse(typeof(T), v)) : Task.CompletedTask));
            builder.AddMarkupContent(12, "<option value=\"\">Add…</option>");
            foreach (var value in Enum.GetValues(typeof(T)).Cast<T>().Where(v => !items.Contains(v)))
            {
                builder.OpenElement(13, "option");
                builder.AddAttribute(14, "value", value.ToString());
                builder.AddContent(15, ModelReflection.EnumText(value));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<SelectForEntityModel<T, KeywordsFilterModel>>(16);
            builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<T>(this, Add));
            builder.AddComponentParameter(18, "Disabled", Disabled);
            builder.AddComponentParameter(19, "InputId", _inputId);
            builder.AddComponentParameter(20, "EmptySelectedItemTemplate", (RenderFragment)(b => b.AddContent(0, "Add…")));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void RenderInput(RenderTreeBuilder builder, string type, string element, string text, Func<string, TValue> parse)
    {
        builder.OpenElement(0, element);
        builder.AddAttribute(1, "class", CssClass);
        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", type);
        if (type == "number")
            builder.AddAttribute(4, "step", "any");
        builder.AddAttribute(5, "id", _inputId);
        builder.AddAttribute(6, "value", text);
        builder.AddAttribute(7, "placeholder", FormFieldLabel == null ? null : $"Enter {FormFieldLabel}...");
        builder.AddAttribute(8, "disabled", Disabled);
        builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleValueChanged(parse(e.Value?.ToString()))));
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderSelect(RenderTreeBuilder builder, object[] options)
    {
        builder.OpenElement(0, "editor-for-select");
        builder.AddAttribute(1, "class", CssClass);
        builder.OpenElement(2, "select");
        builder.AddAttribute(3, "id", _inputId);
        builder.AddAttribute(4, "disabled", Disabled);
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
            HandleValueChanged(e.Value is string { Length: > 0 } s ? (TValue)options[int.Parse(s, CultureInfo.InvariantCulture)] : default)));
        builder.OpenElement(6, "option");
        builder.AddAttribute(7, "value", "");
        builder.CloseElement();
        for (var i = 0; i < options.Length; i++)
        {
            builder.OpenElement(8, "option");
            builder.AddAttribute(9, "value", i.ToString(CultureInfo.InvariantCulture));
            builder.AddAttribute(10, "selected", Equals(options[i], Value));
            builder.AddContent(11, ModelReflection.DisplayText(options[i]));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderComponent(RenderTreeBuilder builder, Type component)
    {
        builder.OpenComponent(0, component);
        builder.AddComponentParameter(1, "Value", Value);
        builder.AddComponentParameter(2, "ValueChanged", ValueChanged);
        builder.AddComponentParameter(3, "ValueExpression", ValueExpression ?? Expression);
        builder.AddComponentParameter(4, "Disabled", Disabled);
        builder.AddComponentParameter(5, "CssClass", _cssClass);
        builder.CloseComponent();
    }

    private void RenderEntitySelect(RenderTreeBuilder builder)
    {
        var name = FormFieldLabel ?? ModelReflection.EntityTitle(ValueType);
        builder.OpenElement(0, "editor-for-entity");
        builder.AddAttribute(1, "class", CssClass);
        builder.OpenComponent<SelectForEntityModel<TValue, KeywordsFilterModel>>(2);
        builder.AddComponentParameter(3, "Value", Value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<TValue>(this, HandleValueChanged));
        builder.AddComponentParameter(5, "Disabled", Disabled);
        builder.AddComponentParameter(6, "InputId", _inputId);
        builder.AddComponentParameter(7, "EmptySelectedItemTemplate", (RenderFragment)(b => b.AddContent(0, IsFilterField ? $"Any {name}" : $"Select {name}")));
        builder.AddComponentParameter(8, "EmptyListItemTemplate", (RenderFragment)(b => b.AddContent(0, IsFilterField ? "Any" : "None")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderModel(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "editor-for-model");
        builder.AddAttribute(1, "class", CssClass);
        if (Value != null)
        {
            foreach (var property in ModelReflection.EditableProperties(Value.GetType()))
                builder.AddContent(2, PropertyFragments.Editor(Value, property, this, Disabled, Services));
        }
        builder.CloseElement();
    }

    private TValue ParseOrKeep(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            return default;
        try
        {
            return (TValue)TypeDescriptor.GetConverter(ValueType).ConvertFromInvariantString(text.Trim())!;
        }
        catch (Exception e) when (e is FormatException or NotSupportedException or ArgumentException || e.InnerException is FormatException or OverflowException)
        {
            return Value;
        }
    }

    private FieldIdentifier? Field()
    {
        var expression = ValueExpression ?? Expression;
        if (expression == null)
            return null;
        try { return FieldIdentifier.Create(expression); }
        catch (ArgumentException) { return null; }
    }

    private string FieldCssClass() => CascadedEditContext != null && Field() is { } field ? CascadedEditContext.FieldCssClass(field) : null;
}
