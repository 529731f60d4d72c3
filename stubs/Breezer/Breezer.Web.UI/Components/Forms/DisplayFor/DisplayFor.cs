// Stand-in for Breezer.Web.UI (not served here): the body of a display page — an application subclass for the type if there is one, else one labelled summary per property.
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Forms.DisplayFor;

public class DisplayFor<TValue> : BreezerComponentBase
{
    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TValue Value { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        builder.OpenElement(0, "display-for");
        if (Value == null || ModelReflection.IsSimple(typeof(TValue)) || Value is System.Collections.IEnumerable)
        {
            builder.AddContent(1, PropertyFragments.Summary(Value, typeof(TValue)));
        }
        else
        {
            foreach (var property in ModelReflection.VisibleProperties(Value.GetType()))
            {
                var metadata = PropertyFragments.Metadata(property, Services);
                builder.OpenComponent<FormField>(2);
                builder.AddComponentParameter(3, "Label", metadata.Label);
                builder.AddComponentParameter(4, "ChildContent", PropertyFragments.Summary(property.GetValue(Value), property.PropertyType, metadata.SummaryComponentType));
                builder.CloseComponent();
            }
        }
        builder.CloseElement();
    }
}
