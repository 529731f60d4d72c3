// Stand-in for Breezer.Web.UI (not served here): the one place that turns model types, properties and values into labels and text.
using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json.Serialization;

namespace Breezer.Web.UI.Utilities;

public static class ModelReflection
{
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> Properties = new();
    private static readonly string[] NameProperties = ["DisplayName", "Name", "Identifier", "SerialNumber", "Title", "FullName", "Code"];

    /// <summary>"DataPlotSeries" → "Data Plot Series"; "CCHPExport" → "CCHP Export".</summary>
    public static string Spaced(string name)
    {
        if (string.IsNullOrEmpty(name))
            return name;
        var sb = new StringBuilder();
        for (var i = 0; i < name.Length; i++)
        {
            var c = name[i];
            if (c == '_') { sb.Append(' '); continue; }
            if (i > 0 && char.IsUpper(c) && name[i - 1] != '_' &&
                (char.IsLower(name[i - 1]) || char.IsDigit(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]) && char.IsUpper(name[i - 1]))))
                sb.Append(' ');
            sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>A model type's entity name: "PatientListModel" → "Patient" (list models are made plural).</summary>
    public static string EntityTitle(Type modelType)
    {
        var name = modelType.Name;
        var tick = name.IndexOf('`');
        if (tick > 0)
            name = name[..tick];
        foreach (var suffix in new[] { "EditRetrieveModel", "DisplayModel", "SummaryModel", "UpdateModel", "EditModel", "ListModel", "Model" })
        {
            if (name.Length > suffix.Length && name.EndsWith(suffix, StringComparison.Ordinal))
            {
                var title = Spaced(name[..^suffix.Length]);
                return suffix == "ListModel" ? Plural(title) : title;
            }
        }
        return Spaced(name);
    }

    public static string Plural(string title) =>
        title.EndsWith('s') ? title : title.EndsWith('y') && !title.EndsWith("ey") ? title[..^1] + "ies" : title + "s";

    public static string Label(PropertyInfo property) =>
        property.GetCustomAttribute<DisplayAttribute>()?.GetName()
        ?? property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName
        ?? Spaced(property.Name);

    public static string EnumText(object value)
    {
        var field = value.GetType().GetField(value.ToString()!);
        return field?.GetCustomAttribute<DisplayAttribute>()?.GetName()
            ?? field?.GetCustomAttribute<DescriptionAttribute>()?.Description
            ?? Spaced(value.ToString()!);
    }

    public static Guid? IdOf(object? model) => model?.GetType().GetProperty("Id")?.GetValue(model) switch
    {
        Guid g => g,
        _ => null
    };

    public static bool IsSimple(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
            || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(DateOnly) || type == typeof(TimeOnly);
    }

    public static bool IsNumber(Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type == typeof(decimal) || (type.IsPrimitive && type != typeof(bool) && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr));
    }

    /// <summary>
    /// Public instance properties in declaration order (base class first), without the entity Id and without
    /// those marked hidden ([ScaffoldColumn(false)], [Browsable(false)], [Display(AutoGenerateField = false)], [JsonIgnore]).
    /// </summary>
    public static PropertyInfo[] VisibleProperties(Type type) => Properties.GetOrAdd(type, static t =>
        t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && p.GetMethod?.IsPublic == true)
            .Where(p => !(p.Name == "Id" && (p.PropertyType == typeof(Guid) || p.PropertyType == typeof(Guid?))))
            .Where(p => p.GetCustomAttribute<ScaffoldColumnAttribute>()?.Scaffold != false
                && p.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false
                && p.GetCustomAttribute<DisplayAttribute>()?.GetAutoGenerateField() != false
                && p.GetCustomAttribute<JsonIgnoreAttribute>() == null)
            .GroupBy(p => p.Name).Select(g => g.First())
            .OrderBy(p => InheritanceDepth(p.DeclaringType!)).ThenBy(p => p.MetadataToken)
            .ToArray());

    /// <summary>The visible properties that can also be written.</summary>
    public static IEnumerable<PropertyInfo> EditableProperties(Type type) =>
        VisibleProperties(type).Where(p => p.SetMethod?.IsPublic == true && p.GetCustomAttribute<EditableAttribute>()?.AllowEdit != false);

    /// <summary>The text a value reads as: entity models by their name-like property, enums by display name.</summary>
    public static string DisplayText(object? value)
    {
        switch (value)
        {
            case null: return "";
            case string s: return s;
            case bool b: return b ? "Yes" : "No";
            case DateTime d: return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            case Enum e: return EnumText(e);
            case IFormattable f: return f.ToString(null, CultureInfo.CurrentCulture);
            case IEnumerable items: return string.Join(", ", items.Cast<object>().Select(DisplayText));
        }
        var type = value.GetType();
        // A hand-written ToString wins (a record's generated one does not).
        if (type.GetMethod("ToString", Type.EmptyTypes) is { } toString && toString.DeclaringType != typeof(object)
            && !toString.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
            return value.ToString() ?? "";
        foreach (var name in NameProperties)
            if (type.GetProperty(name)?.GetValue(value) is { } named && named.ToString() is { Length: > 0 } text)
                return text;
        if (type.GetProperty("FirstName")?.GetValue(value) is string first)
            return $"{first} {type.GetProperty("LastName")?.GetValue(value)}".Trim();
        return value.ToString() ?? "";
    }

    private static int InheritanceDepth(Type t)
    {
        var depth = 0;
        for (var b = t.BaseType; b != null; b = b.BaseType)
            depth++;
        return depth;
    }
}
