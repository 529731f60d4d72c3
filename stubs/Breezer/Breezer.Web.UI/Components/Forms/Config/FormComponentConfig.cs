// Stand-in for Breezer.Web.UI (not served here): per-property component choices, configured at start-up and read by the form and list components.
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Components.Forms.Config;

/// <summary>Found by probing; <see cref="Initialize"/> runs once at start-up.</summary>
public abstract class FormComponentConfig
{
    /// <summary>Set before <see cref="Initialize"/> runs.</summary>
    public IServiceProvider Services { get; set; }

    public abstract void Initialize();

    protected FormComponentModelBuilder<TModel> For<TModel>() =>
        new(Services?.GetService<PropertyComponentMetadataProvider>() ?? PropertyComponentMetadataProvider.Shared);
}

public class FormComponentModelBuilder<TModel>
{
    private readonly PropertyComponentMetadataProvider _provider;

    public FormComponentModelBuilder(PropertyComponentMetadataProvider provider) => _provider = provider;

    public FormComponentPropertyBuilder<TModel, TProperty> Property<TProperty>(Expression<Func<TModel, TProperty>> property) =>
        property.Body is MemberExpression { Member: PropertyInfo info }
            ? new(_provider.GetPropertyComponentMetadata(typeof(TModel), info.Name))
            : throw new ArgumentException("Expected a property access such as m => m.Name.", nameof(property));
}

public class FormComponentPropertyBuilder<TModel, TProperty>
{
    public FormComponentPropertyBuilder(PropertyComponentMetadata metadata) => Metadata = metadata;

    public PropertyComponentMetadata Metadata { get; }

    /// <summary>Renders the property's read-only value with <typeparamref name="TComponent"/> (given a Value parameter).</summary>
    public FormComponentPropertyBuilder<TModel, TProperty> UseSummaryFor<TComponent>() where TComponent : IComponent
    {
        Metadata.SummaryComponentType = typeof(TComponent);
        return this;
    }

    /// <summary>Edits the property with <typeparamref name="TComponent"/> (given Value, ValueChanged and ValueExpression).</summary>
    public FormComponentPropertyBuilder<TModel, TProperty> UseEditorFor<TComponent>() where TComponent : IComponent
    {
        Metadata.EditorComponentType = typeof(TComponent);
        return this;
    }

    public FormComponentPropertyBuilder<TModel, TProperty> WithLabel(string label)
    {
        Metadata.Label = label;
        return this;
    }
}

public class PropertyComponentMetadata
{
    public string Label { get; set; }

    /// <summary>Replaces SummaryFor&lt;T&gt; for the property (list cells and display pages); null for the default.</summary>
    public Type SummaryComponentType { get; set; }

    /// <summary>Replaces EditorFor&lt;T&gt; for the property in generated forms; null for the default.</summary>
    public Type EditorComponentType { get; set; }
}

/// <summary>Singleton: the component metadata of each model property (label and configured components).</summary>
public class PropertyComponentMetadataProvider
{
    internal static readonly PropertyComponentMetadataProvider Shared = new();

    private readonly ConcurrentDictionary<(Type, string), PropertyComponentMetadata> _metadata = new();

    public PropertyComponentMetadata GetPropertyComponentMetadata(PropertyInfo property)
    {
        var modelType = property.ReflectedType ?? property.DeclaringType!;
        for (var t = modelType; t != null && t != typeof(object); t = t.BaseType)
            if (_metadata.TryGetValue((t, property.Name), out var configured))
                return configured;
        return new PropertyComponentMetadata { Label = ModelReflection.Label(property) };
    }

    internal PropertyComponentMetadata GetPropertyComponentMetadata(Type modelType, string propertyName) =>
        _metadata.GetOrAdd((modelType, propertyName), key => new PropertyComponentMetadata
        {
            Label = key.Item1.GetProperty(key.Item2) is { } p ? ModelReflection.Label(p) : ModelReflection.Spaced(key.Item2)
        });
}
