// Stand-in for Breezer.Web.UI (not served here): the per-property pieces of generated forms, display pages and list cells.
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using Breezer.Web.UI.Components.Forms.Config;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Breezer.Web.UI.Components.Forms.Validate;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Components.Forms;

internal static class PropertyFragments
{
    private delegate RenderFragment EditorFactory(object model, PropertyInfo property, object receiver, bool disabled, PropertyComponentMetadata metadata);

    private static readonly ConcurrentDictionary<Type, EditorFactory> Editors = new();
    private static readonly ConcurrentDictionary<Type, Func<object, Type, RenderFragment>> Summaries = new();

    public static PropertyComponentMetadata Metadata(PropertyInfo property, IServiceProvider services) =>
        (services?.GetService<PropertyComponentMetadataProvider>() ?? PropertyComponentMetadataProvider.Shared).GetPropertyComponentMetadata(property);

    /// <summary>A labelled editor (with its validation message) bound to <paramref name="model"/>'s property.</summary>
    public static RenderFragment Editor(object model, PropertyInfo property, object receiver, bool disabled, IServiceProvider services) =>
        Editors.GetOrAdd(property.PropertyType, t => typeof(PropertyFragments).GetMethod(nameof(EditorOf), BindingFlags.NonPublic | BindingFlags.Static)!
            .MakeGenericMethod(t).CreateDelegate<EditorFactory>())(model, property, receiver, disabled, Metadata(property, services));

    /// <summary>The read-only rendering of a value of <paramref name="valueType"/>: the configured component, else SummaryFor.</summary>
    public static RenderFragment Summary(object value, Type valueType, Type component = null) =>
        Summaries.GetOrAdd(valueType, t => typeof(PropertyFragments).GetMethod(nameof(SummaryOf), BindingFlags.NonPublic | BindingFlags.Static)!
            .MakeGenericMethod(t).CreateDelegate<Func<object, Type, RenderFragment>>())(value, component);

    private static RenderFragment EditorOf<TProperty>(object model, PropertyInfo property, object receiver, bool disabled, PropertyComponentMetadata metadata) => builder =>
    {
        var access = Expression.Lambda<Func<TProperty>>(Expression.Property(Expression.Constant(model), property));
        builder.OpenComponent<FormField>(0);
        builder.AddComponentParameter(1, "Label", metadata.Label);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent(0, metadata.EditorComponentType ?? typeof(EditorFor<TProperty>));
            b.AddComponentParameter(1, "Value", (TProperty)property.GetValue(model));
            b.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<TProperty>(receiver, v => property.SetValue(model, v)));
            b.AddComponentParameter(3, "ValueExpression", access);
            if (disabled)
                b.AddComponentParameter(4, "Disabled", true);
            b.CloseComponent();
            b.OpenComponent<ValidationMessage<TProperty>>(5);
            b.AddComponentParameter(6, "For", access);
            b.CloseComponent();
        }));
        builder.CloseComponent();
    };

    private static RenderFragment SummaryOf<TValue>(object value, Type component) => builder =>
    {
        builder.OpenComponent(0, component ?? typeof(SummaryFor<TValue>));
        builder.AddComponentParameter(1, "Value", value is TValue typed ? typed : default);
        builder.CloseComponent();
    };
}
