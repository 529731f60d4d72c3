/*
 * A fluent configuration surface for declaring mappers between pairs of classes, with per-pair
 * settings and shared defaults. Every method, including those on the nested config types, returns
 * the instance it was called on and reads none of its arguments or callbacks. So chains like
 * GenerateMappers().BetweenTypes<A, B>(c => ...).WithDefault(...) compile but record nothing.
 */
using Breezer.Utilities.Helpers;
using System;

namespace Breezer.Generators.MapperGenerator;

/// <summary>
/// Subclasses put their mapping chain in Initialise; the base class keeps no state between calls.
/// </summary>
internal abstract class AutoMapperGeneratorConfig
{
    public abstract void Initialise();

    public AutoMapperGeneratorConfig GenerateMappers()
    {
        return this;
    }

    public AutoMapperGeneratorConfig BetweenTypes<TMapFrom, TMapTo>()
        where TMapFrom : class
        where TMapTo : class
    {
        return this;
    }

    /// <summary>
    /// The config callback is never invoked, so settings made inside it have no effect.
    /// </summary>
    public AutoMapperGeneratorConfig BetweenTypes<TMapFrom, TMapTo>(Action<MapperConfig<TMapFrom, TMapTo>> config)
        where TMapFrom : class
        where TMapTo : class
    {
        return this;
    }

    public AutoMapperGeneratorConfig WithDefault(Action<MapperDefaultConfig> config)
    {
        return this;
    }
}

/// <summary>
/// Shared defaults: applier pairs and excluded target properties, chained on one instance.
/// </summary>
public class MapperDefaultConfig
{
    public MapperDefaultConfig WithApplierFor<TApplierFrom, TApplierTo>()
    {
        return this;
    }

    public MapperDefaultConfig WithApplierFor<TApplierMapFrom, TApplierMapTo, TApplier>()
    {
        return this;
    }

    /// <summary>
    /// Each selector names a property of TObj, for example x =&gt; x.Id; the array may be empty.
    /// </summary>
    public MapperDefaultConfig ExcludePropertiesOnMapTo<TObj>(params Func<TObj, object>[] e)
    {
        return this;
    }
}

/// <summary>
/// Per-pair settings, typed to TMapFrom and TMapTo so exclusion selectors are checked against the
/// target type at compile time.
/// </summary>
internal class MapperConfig<TMapFrom, TMapTo>
{
    public MapperConfig<TMapFrom, TMapTo> WithApplierFor<TApplierMapFrom, TApplierMapTo>()
    {
        return this;
    }

    public MapperConfig<TMapFrom, TMapTo> WithApplierFor<TApplierMapFrom, TApplierMapTo, TApplier>()
    {
        return this;
    }

    public MapperConfig<TMapFrom, TMapTo> ExcludePropertiesOnMapTo(params Func<TMapTo, object>[] e)
    {
        return this;
    }

    [Obsolete("Not in use anywhere, this is going to be removed.")]
    public MapperConfig<TMapFrom, TMapTo> WithBaseClass<TBaseClass>()
    {
        return this;
    }
}
