// Stand-in for Blazored.FluentValidation (not served here): validates the cascaded EditContext with FluentValidation.
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;
using FluentValidation;
using FluentValidation.Internal;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

/// <summary>
/// Whole-model validation when the form asks (submit), one field on each change. The validator is the
/// <see cref="Validator"/> parameter, else an <c>IValidator&lt;TModel&gt;</c> from DI, else a concrete
/// <c>AbstractValidator&lt;TModel&gt;</c> found in the loaded assemblies.
/// </summary>
public class FluentValidationValidator : ComponentBase, IDisposable
{
    private static readonly ConcurrentDictionary<Type, Type> ScannedValidators = new();
    private EditContext _context;
    private ValidationMessageStore _store;

    [CascadingParameter] private EditContext CurrentEditContext { get; set; }

    [Inject] private IServiceProvider ServiceProvider { get; set; }

    /// <summary>
    /// The only parameter in this stub. The Blazored.FluentValidation component also accepts a
    /// DisableAssemblyScanning parameter, which this stub lacks, so scanning here always runs when
    /// neither this parameter nor the service provider yields a validator.
    /// </summary>
    [Parameter] public IValidator Validator { get; set; }

    protected override void OnParametersSet()
    {
        if (CurrentEditContext == null)
            throw new InvalidOperationException($"{nameof(FluentValidationValidator)} must be placed inside an EditForm.");
        if (ReferenceEquals(CurrentEditContext, _context))
            return;
        Detach();
        _context = CurrentEditContext;
        _store = new ValidationMessageStore(_context);
        _context.OnValidationRequested += OnValidationRequested;
        _context.OnFieldChanged += OnFieldChanged;
    }

    private void OnValidationRequested(object sender, ValidationRequestedEventArgs e)
    {
        var validator = FindValidator();
        if (validator == null)
            return;
        _store.Clear();
        Run(validator, new ValidationContext<object>(_context.Model), _ => true);
    }

    private void OnFieldChanged(object sender, FieldChangedEventArgs e)
    {
        var validator = FindValidator();
        if (validator == null)
            return;
        var field = e.FieldIdentifier;
        var path = PathTo(_context.Model, field.Model, 0) is { } prefix
            ? (prefix.Length == 0 ? field.FieldName : prefix + "." + field.FieldName)
            : field.FieldName;
        _store.Clear(field);
        var context = new ValidationContext<object>(_context.Model, new PropertyChain(), new MemberNameValidatorSelector([path]));
        Run(validator, context, id => id.Equals(field));
    }

    private void Run(IValidator validator, IValidationContext context, Func<FieldIdentifier, bool> keep)
    {
        ValidationResult result;
        try
        {
            result = validator.Validate(context);
        }
        catch (AsyncValidatorInvokedSynchronouslyException)
        {
            // Async rules: the messages arrive after this event returns.
            _ = RunAsync(validator, context, keep);
            return;
        }
        Add(result, keep);
    }

    private async Task RunAsync(IValidator validator, IValidationContext context, Func<FieldIdentifier, bool> keep)
    {
        var result = await validator.ValidateAsync(context);
        await InvokeAsync(() => Add(result, keep));
    }

    private void Add(ValidationResult result, Func<FieldIdentifier, bool> keep)
    {
        foreach (var error in result.Errors)
        {
            var id = ToFieldIdentifier(_context.Model, error.PropertyName);
            if (keep(id))
                _store.Add(id, error.ErrorMessage);
        }
        _context.NotifyValidationStateChanged();
    }

    private IValidator FindValidator()
    {
        if (Validator != null)
            return Validator;
        var modelType = _context.Model.GetType();
        var wanted = typeof(IValidator<>).MakeGenericType(modelType);
        if (ServiceProvider.GetService(wanted) is IValidator fromServices)
            return fromServices;
        var type = ScannedValidators.GetOrAdd(modelType, _ => Scan(modelType));
        return type == null ? null : (IValidator)Activator.CreateInstance(type);
    }

    private static Type Scan(Type modelType)
    {
        var exact = typeof(AbstractValidator<>).MakeGenericType(modelType);
        var wanted = typeof(IValidator<>).MakeGenericType(modelType);
        var candidates = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic)
            .SelectMany(LoadableTypes)
            .Where(t => t is { IsClass: true, IsAbstract: false, ContainsGenericParameters: false }
                        && wanted.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            .ToList();
        return candidates.FirstOrDefault(exact.IsAssignableFrom) ?? candidates.FirstOrDefault();
    }

    private static IEnumerable<Type> LoadableTypes(Assembly assembly)
    {
        try { return assembly.GetTypes(); }
        catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null)!; }
    }

    /// <summary>Maps a FluentValidation property path ("Patient.Name", "Items[0].Value") to the object that owns the field.</summary>
    private static FieldIdentifier ToFieldIdentifier(object model, string propertyPath)
    {
        if (string.IsNullOrEmpty(propertyPath))
            return new FieldIdentifier(model, string.Empty);
        var segments = propertyPath.Split('.');
        var owner = model;
        for (var i = 0; i < segments.Length - 1; i++)
        {
            owner = Step(owner, segments[i]);
            if (owner == null)
                return new FieldIdentifier(model, propertyPath);
        }
        var last = segments[^1];
        var bracket = last.IndexOf('[');
        return new FieldIdentifier(owner, bracket < 0 ? last : last[..bracket]);
    }

    private static object Step(object owner, string segment)
    {
        var bracket = segment.IndexOf('[');
        var name = bracket < 0 ? segment : segment[..bracket];
        var value = owner.GetType().GetProperty(name)?.GetValue(owner);
        if (bracket < 0 || value is not IEnumerable items)
            return value;
        var index = int.Parse(segment[(bracket + 1)..segment.IndexOf(']')]);
        return items.Cast<object>().ElementAtOrDefault(index);
    }

    /// <summary>The property path from <paramref name="root"/> to <paramref name="target"/> ("" for the root itself), or null.</summary>
    private static string PathTo(object root, object target, int depth)
    {
        if (ReferenceEquals(root, target))
            return string.Empty;
        if (root == null || depth > 4 || root is string || root.GetType().IsValueType)
            return null;
        foreach (var property in root.GetType().GetProperties())
        {
            if (property.GetIndexParameters().Length > 0 || property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                continue;
            object value;
            try { value = property.GetValue(root); } catch { continue; }
            if (value is IEnumerable items and not string)
            {
                var i = 0;
                foreach (var item in items)
                {
                    if (PathTo(item, target, depth + 1) is { } sub)
                        return Join($"{property.Name}[{i}]", sub);
                    i++;
                }
            }
            else if (PathTo(value, target, depth + 1) is { } sub)
                return Join(property.Name, sub);
        }
        return null;
    }

    private static string Join(string head, string tail) => tail.Length == 0 ? head : head + "." + tail;

    private void Detach()
    {
        if (_context == null)
            return;
        _context.OnValidationRequested -= OnValidationRequested;
        _context.OnFieldChanged -= OnFieldChanged;
        _store.Clear();
    }

    public void Dispose() => Detach();
}
