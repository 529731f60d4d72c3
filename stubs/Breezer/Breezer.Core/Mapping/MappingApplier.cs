// Stand-in for the Breezer framework (not served): the base of generated mapping appliers and its companions.
using Breezer.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Mapping;

/// <summary>
/// Maps one type pair. Concrete subclasses are registered under this closed base by probing and
/// used by <see cref="BreezerMapper"/>.
/// </summary>
public abstract class MappingApplier<TFrom, TTo> : IMappingApplier
{
    [Inject]
    private IServiceProvider Services { get; init; }

    public abstract Task<TTo> ApplyMapping(TFrom from, TTo to);

    /// <summary>Runs every registered <see cref="IMappingPostHook{TFrom,TTo}"/> for the pair, in order.</summary>
    protected async Task ProcessPostHooks(TFrom from, TTo to)
    {
        if (Services is null)
        {
            return;
        }

        foreach (var hook in Services.GetServices<IMappingPostHook<TFrom, TTo>>())
        {
            await hook.Process(from, to);
        }
    }

    async Task<object> IMappingApplier.Apply(object from, object to) =>
        await ApplyMapping(from is null ? default : (TFrom)from, to is null ? default : (TTo)to);
}

internal interface IMappingApplier
{
    Task<object> Apply(object from, object to);
}

/// <summary>Decides per target property whether an applier maps it.</summary>
public interface IConditionalPropertyMapping<TFrom, TTo>
{
    bool ShouldMap(TFrom from, TTo to, string propertyName);
}

/// <summary>The default rule: every property is mapped.</summary>
public class ConditionalPropertyMapping<TFrom, TTo> : IConditionalPropertyMapping<TFrom, TTo>
{
    public bool ShouldMap(TFrom from, TTo to, string propertyName) => true;
}

/// <summary>Runs after an applier has mapped all properties of a pair.</summary>
public interface IMappingPostHook<TFrom, TTo>
{
    Task Process(TFrom from, TTo to);
}
