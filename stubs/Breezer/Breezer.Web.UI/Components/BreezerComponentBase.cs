// Stand-in for Breezer.Web.UI (not served here): base of the library components an application may replace by subclassing.
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components;

/// <summary>
/// When a library component of this kind is rendered and a probed, non-[ExplicitOnly] subclass exists in
/// another assembly (e.g. an application's <c>EditorForPatient : EditorFor&lt;PatientEditRetrieveModel&gt;</c> or
/// <c>SyritecListItems&lt;T&gt; : ListItems&lt;T&gt;</c>), that subclass is rendered in its place with the same parameters.
/// Subclasses start their <c>BuildRenderTree</c> with <c>if (RenderOverride(builder)) return;</c>.
/// </summary>
public abstract class BreezerComponentBase : ComponentBase
{
    private bool _overrideChecked;
    private Type? _override;
    private Dictionary<string, object?>? _forwarded;

    public override Task SetParametersAsync(ParameterView parameters)
    {
        if (!_overrideChecked)
        {
            _overrideChecked = true;
            if (GetType().Assembly == typeof(BreezerComponentBase).Assembly)
                _override = UITypeResolver.FindOverride(GetType());
        }
        if (_override == null)
            return base.SetParametersAsync(parameters);
        _forwarded = new Dictionary<string, object?>();
        foreach (var p in parameters)
            if (!p.Cascading)
                _forwarded[p.Name] = p.Value;
        StateHasChanged();
        return Task.CompletedTask;
    }

    /// <summary>Renders the replacing component, if any; true when it did.</summary>
    protected bool RenderOverride(RenderTreeBuilder builder)
    {
        if (_override == null)
            return false;
        builder.OpenComponent(0, _override);
        foreach (var (name, value) in _forwarded!)
            builder.AddComponentParameter(1, name, value);
        builder.CloseComponent();
        return true;
    }
}
