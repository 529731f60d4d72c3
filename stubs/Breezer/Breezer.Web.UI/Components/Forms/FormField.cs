// Stand-in for Breezer.Web.UI (not served here): labelled form fields and the modal button bar.
using System.Linq.Expressions;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Web.UI.Components.Forms.Validate;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Forms;

/// <summary>What a <see cref="FormField"/> cascades to the editors inside it.</summary>
public class FormFieldContext
{
    public string Label { get; init; }

    public string Id { get; init; }

    /// <summary>True inside a list filter: compact, unvalidated, entity pickers offer "Any".</summary>
    public bool IsFilter { get; init; }
}

/// <summary>A label plus its editor; the label and input id are cascaded to the editors inside.</summary>
public class FormField : ComponentBase
{
    private static int _counter;
    private readonly string _generatedId = "field-" + Interlocked.Increment(ref _counter);

    [Parameter] public string Label { get; set; }

    [Parameter] public string Id { get; set; }

    /// <summary>A css hook, e.g. "date-time".</summary>
    [Parameter] public string FieldType { get; set; }

    [Parameter] public bool IsFilter { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var id = Id ?? _generatedId;
        builder.OpenElement(0, "form-field");
        builder.AddAttribute(1, "field-type", FieldType);
        if (!string.IsNullOrEmpty(Label))
        {
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "for", id);
            builder.AddContent(4, Label);
            builder.CloseElement();
        }
        builder.OpenComponent<CascadingValue<FormFieldContext>>(5);
        builder.AddComponentParameter(6, "Value", new FormFieldContext { Label = Label, Id = id, IsFilter = IsFilter });
        builder.AddComponentParameter(7, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
    }
}

/// <summary>A <see cref="FormField"/> holding EditorFor&lt;TValue&gt; and, unless it is a filter field, its validation message.</summary>
public class FormFieldFor<TValue> : ComponentBase
{
    [Parameter] public string Label { get; set; }

    [Parameter] public TValue Value { get; set; }

    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }

    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }

    [Parameter] public bool FilterField { get; set; }

    [Parameter] public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var label = Label ?? (ValueExpression?.Body is MemberExpression { Member: System.Reflection.PropertyInfo p }
            ? ModelReflection.Label(p) : ModelReflection.EntityTitle(Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue)));
        builder.OpenComponent<FormField>(0);
        builder.AddComponentParameter(1, "Label", label);
        builder.AddComponentParameter(2, "IsFilter", FilterField);
        builder.AddComponentParameter(3, "FieldType", FilterField ? "filter" : null);
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<EditorFor<TValue>>(0);
            b.AddComponentParameter(1, "Value", Value);
            b.AddComponentParameter(2, "ValueChanged", ValueChanged);
            b.AddComponentParameter(3, "ValueExpression", ValueExpression);
            b.AddComponentParameter(4, "Disabled", Disabled);
            b.CloseComponent();
            if (!FilterField && ValueExpression != null)
            {
                b.OpenComponent<ValidationMessage<TValue>>(5);
                b.AddComponentParameter(6, "For", ValueExpression);
                b.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}

/// <summary>The footer bar of a modal's buttons.</summary>
public class ModalActions : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "modal-actions");
        builder.AddContent(1, ChildContent);
        builder.CloseElement();
    }
}
