// Stand-in for Breezer.Web.UI (not served here): the read-only inline rendering of a value — an application subclass for the type if there is one, else text.
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Forms.SummaryFor;

public class SummaryFor<TValue> : BreezerComponentBase
{
    [Parameter] public TValue Value { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (RenderOverride(builder))
            return;
        if (Value is not null && Nullable.GetUnderlyingType(typeof(TValue)) is { } inner)
        {
            // A set nullable value is summarised as its underlying type, so the application's summary for it applies.
            builder.OpenComponent(5, typeof(SummaryFor<>).MakeGenericType(inner));
            builder.AddComponentParameter(6, nameof(Value), Value);
            builder.CloseComponent();
            return;
        }
        builder.OpenElement(0, "summary-for");
        if (Value is bool flag)
        {
            builder.OpenElement(1, "summary-for-bool");
            builder.AddAttribute(2, "class", flag ? "yes" : "no");
            builder.AddContent(3, flag ? "Yes" : "No");
            builder.CloseElement();
        }
        else
        {
            builder.AddContent(4, ModelReflection.DisplayText(Value));
        }
        builder.CloseElement();
    }
}
