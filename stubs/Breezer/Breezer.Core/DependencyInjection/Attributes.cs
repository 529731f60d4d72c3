// Stand-in for the Breezer framework (not served): the [Inject] and [ExplicitOnly] attributes.
namespace Breezer.DependencyInjection;

/// <summary>
/// Marks a property (any accessibility, init-only included, also on base classes) that is filled
/// from DI after the object is created. A property that is already non-null is left alone.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public sealed class InjectAttribute : Attribute
{
}

/// <summary>
/// The class is used only where it is named explicitly: discovery never picks it as a default or
/// replacement implementation, and it is never registered automatically.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ExplicitOnlyAttribute : Attribute
{
}
