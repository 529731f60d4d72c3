// Stand-in for the Breezer framework (not served): maps objects through registered appliers or by convention.
using System.Collections;
using System.Globalization;
using System.Reflection;
using Breezer.DependencyInjection;

namespace Breezer.Mapping;

/// <summary>
/// Maps through the registered <see cref="MappingApplier{TFrom,TTo}"/> for the pair; without one:
/// null gives default, an assignable value is returned as is, an entity gives its Id for a Guid
/// target, collections map element by element, simple values convert, and other objects are
/// copied property by property (by name, recursively).
/// </summary>
public class BreezerMapper
{
    private readonly IServiceProvider _services;

    public BreezerMapper(IServiceProvider services)
    {
        _services = services;
    }

    /// <summary>Maps into a new <typeparamref name="TTo"/>.</summary>
    public Task<TTo> Map<TFrom, TTo>(TFrom from, string asClassName = "") => Map(from, default(TTo), asClassName);

    /// <summary>
    /// Maps into <paramref name="existingObject"/> (a new object when it is null).
    /// <paramref name="asClassName"/> names the target member the value is for; "" is the default context.
    /// </summary>
    public async Task<TTo> Map<TFrom, TTo>(TFrom from, TTo existingObject, string asClassName)
    {
        var result = await MapValue(from, typeof(TFrom), typeof(TTo), existingObject, new(ReferenceEqualityComparer.Instance));
        return result is null ? default : (TTo)result;
    }

    private async Task<object> MapValue(object from, Type fromType, Type toType, object existing, Dictionary<object, object> mapped)
    {
        if (from is null)
        {
            return null;
        }

        var applier = FindApplier(fromType, toType) ?? (from.GetType() != fromType ? FindApplier(from.GetType(), toType) : null);
        if (applier != null)
        {
            return await applier.Apply(from, existing ?? New(toType));
        }

        if (toType.IsInstanceOfType(from))
        {
            return from;
        }

        var target = Nullable.GetUnderlyingType(toType) ?? toType;
        if (target == typeof(Guid) && from.GetType().GetProperty("Id")?.GetValue(from) is Guid id)
        {
            return id;
        }

        if (target == typeof(string))
        {
            return Convert.ToString(from, CultureInfo.InvariantCulture);
        }

        if (target.IsEnum)
        {
            return from is string name ? Enum.Parse(target, name) : Enum.ToObject(target, from);
        }

        if (from is IConvertible && (target.IsPrimitive || target == typeof(decimal)))
        {
            return Convert.ChangeType(from, target, CultureInfo.InvariantCulture);
        }

        if (from is IEnumerable items && ElementType(target) is { } elementType)
        {
            return await MapCollection(items, target, elementType, mapped);
        }

        if (target.IsValueType)
        {
            throw new InvalidCastException($"Cannot map '{from.GetType()}' to '{toType}'.");
        }

        if (mapped.TryGetValue(from, out var done) && target.IsInstanceOfType(done))
        {
            return done;
        }

        var result = existing ?? New(target);
        if (result is null)
        {
            return null;
        }

        mapped[from] = result;
        foreach (var source in from.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            var dest = target.GetProperty(source.Name, BindingFlags.Instance | BindingFlags.Public);
            if (!source.CanRead || source.GetIndexParameters().Length > 0 || dest?.SetMethod is not { IsPublic: true })
            {
                continue;
            }

            try
            {
                var current = dest.GetMethod is { IsPublic: true } ? dest.GetValue(result) : null;
                var value = await MapValue(source.GetValue(from), source.PropertyType, dest.PropertyType, current, mapped);
                dest.SetValue(result, value ?? Default(dest.PropertyType));
            }
            catch (Exception e) when (e is InvalidCastException or FormatException or OverflowException or ArgumentException)
            {
                // Not convertible: the target keeps its value.
            }
        }

        return result;
    }

    private async Task<object> MapCollection(IEnumerable items, Type target, Type elementType, Dictionary<object, object> mapped)
    {
        var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
        foreach (var item in items)
        {
            list.Add(await MapValue(item, item?.GetType() ?? typeof(object), elementType, null, mapped) ?? Default(elementType));
        }

        if (target.IsArray)
        {
            var array = Array.CreateInstance(elementType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }

        if (target.IsInstanceOfType(list))
        {
            return list;
        }

        var collection = New(target);
        var add = target.GetMethod("Add", [elementType]);
        if (collection is null || add is null)
        {
            return null;
        }

        foreach (var item in list)
        {
            add.Invoke(collection, [item]);
        }

        return collection;
    }

    private IMappingApplier FindApplier(Type from, Type to) =>
        BreezerInjector.GetService(_services, typeof(MappingApplier<,>).MakeGenericType(from, to)) as IMappingApplier;

    private static Type ElementType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }

        if (type == typeof(string))
        {
            return null;
        }

        var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
            ? type
            : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        return enumerable?.GetGenericArguments()[0];
    }

    private static object New(Type type)
    {
        if (type.IsValueType)
        {
            return Activator.CreateInstance(type);
        }

        return type.IsAbstract || type.IsInterface || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is null
            ? null
            : Activator.CreateInstance(type, nonPublic: true);
    }

    private static object Default(Type type) =>
        type.IsValueType && Nullable.GetUnderlyingType(type) is null ? Activator.CreateInstance(type) : null;
}
