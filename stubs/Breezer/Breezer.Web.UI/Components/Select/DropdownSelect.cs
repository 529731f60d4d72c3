// Stand-in for Breezer.Web.UI (not served here): a drop-down of given options, each drawn by a template, with a search box.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Breezer.Web.UI.Components.Select;

public class DropdownSelect<TItem> : ComponentBase
{
    private bool _open;
    private string _search;

    [Parameter] public IEnumerable<TItem> Options { get; set; }

    [Parameter] public TItem Value { get; set; }

    /// <summary>
    /// A delegate rather than an EventCallback, so that markup can pass a method group while TItem is inferred
    /// from Options (Razor cannot infer an EventCallback's type argument from a method group).
    /// </summary>
    [Parameter] public Func<TItem, Task> ValueChanged { get; set; }

    [Parameter] public string EmptyText { get; set; }

    [Parameter] public bool Disabled { get; set; }

    [Parameter] public RenderFragment<TItem> ItemTemplate { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "dropdown-select");
        builder.AddAttribute(1, "class", _open ? "open" : null);
        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "type", "button");
        builder.AddAttribute(4, "class", "select-toggle");
        builder.AddAttribute(5, "disabled", Disabled);
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = !_open));
        if (Value == null)
            builder.AddContent(7, EmptyText);
        else
            builder.AddContent(8, Item(Value));
        builder.AddMarkupContent(9, " <i class=\"fa-solid fa-chevron-down\"></i>");
        builder.CloseElement();
        if (_open)
        {
            builder.OpenElement(10, "popup-backdrop");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = false));
            builder.CloseElement();
            builder.OpenElement(12, "select-options");
            builder.OpenElement(13, "input");
            builder.AddAttribute(14, "type", "search");
            builder.AddAttribute(15, "placeholder", "Search...");
            builder.AddAttribute(16, "value", _search);
            builder.AddAttribute(17, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => _search = e.Value?.ToString()));
            builder.CloseElement();
            foreach (var option in (Options ?? []).Where(Matches))
            {
                builder.OpenElement(18, "select-option");
                builder.AddAttribute(19, "class", Equals(option, Value) ? "selected" : null);
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(option)));
                builder.AddContent(21, Item(option));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private RenderFragment Item(TItem item) => ItemTemplate != null ? ItemTemplate(item) : b => b.AddContent(0, item?.ToString());

    private bool Matches(TItem option) =>
        string.IsNullOrWhiteSpace(_search) || (option?.ToString() ?? "").Contains(_search.Trim(), StringComparison.OrdinalIgnoreCase);

    private async Task Select(TItem option)
    {
        _open = false;
        _search = null;
        Value = option;
        if (ValueChanged != null)
            await ValueChanged(option);
    }
}
