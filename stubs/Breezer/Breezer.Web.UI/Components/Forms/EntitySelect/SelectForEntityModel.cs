// Stand-in for Breezer.Web.UI (not served here): a searchable drop-down of entity summaries from the entity's ISelectModelService.
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.Shared.Services.Crud;
using Breezer.Web.UI.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Breezer.Web.UI.Components.Forms.EntitySelect;

/// <summary>
/// Picks one <typeparamref name="TModel"/>: the list comes a page at a time from
/// <c>ISelectModelService&lt;TModel&gt;.GetSelections(filter, orderBy, rangeStart, rangeEnd)</c> and is re-queried as keywords are typed.
/// </summary>
public abstract class SelectForEntityModelBase<TModel, TFilterModel> : ComponentBase where TFilterModel : KeywordsFilterModel, new()
{
    private const int PageSize = 20;
    private List<TModel> _items = new();
    private int _total;
    private bool _open;
    private bool _loading;
    private string _keywords;
    private string _error;
    private int _version;

    [Inject] private IServiceProvider Services { get; set; }

    [Parameter] public TModel Value { get; set; }

    [Parameter] public EventCallback<TModel> ValueChanged { get; set; }

    [Parameter] public RenderFragment EmptySelectedItemTemplate { get; set; }

    [Parameter] public RenderFragment EmptyListItemTemplate { get; set; }

    [Parameter] public bool Disabled { get; set; }

    [Parameter] public string InputId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "select-for-entity-model");
        builder.AddAttribute(1, "class", _open ? "open" : null);
        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "type", "button");
        builder.AddAttribute(4, "class", "select-toggle");
        builder.AddAttribute(5, "id", InputId);
        builder.AddAttribute(6, "disabled", Disabled);
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        if (Value == null)
            builder.AddContent(8, EmptySelectedItemTemplate ?? (b => b.AddContent(0, "Select")));
        else
            builder.AddContent(9, ModelReflection.DisplayText(Value));
        builder.AddMarkupContent(10, " <i class=\"fa-solid fa-chevron-down\"></i>");
        builder.CloseElement();
        if (_open)
        {
            builder.OpenElement(11, "popup-backdrop");
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = false));
            builder.CloseElement();
            builder.OpenElement(13, "select-options");
            builder.OpenElement(14, "input");
            builder.AddAttribute(15, "type", "search");
            builder.AddAttribute(16, "placeholder", "Search...");
            builder.AddAttribute(17, "value", _keywords);
            builder.AddAttribute(18, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { _keywords = e.Value?.ToString(); return Load(append: false); }));
            builder.CloseElement();
            RenderOption(builder, default, true);
            foreach (var item in _items)
                RenderOption(builder, item, false);
            if (_error != null)
            {
                builder.OpenElement(19, "select-error");
                builder.AddContent(20, _error);
                builder.CloseElement();
            }
            if (_loading)
            {
                builder.OpenComponent<LoadingSpinner>(21);
                builder.CloseComponent();
            }
            else if (_items.Count < _total)
            {
                builder.OpenElement(22, "button");
                builder.AddAttribute(23, "type", "button");
                builder.AddAttribute(24, "class", "load-more");
                builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Load(append: true)));
                builder.AddContent(26, "Load more");
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void RenderOption(RenderTreeBuilder builder, TModel item, bool empty)
    {
        builder.OpenElement(30, "select-option");
        builder.AddAttribute(31, "class", empty ? "empty" : IsSelected(item) ? "selected" : null);
        builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Select(item)));
        if (empty)
            builder.AddContent(33, EmptyListItemTemplate ?? (b => b.AddContent(0, "None")));
        else
            builder.AddContent(34, ModelReflection.DisplayText(item));
        builder.CloseElement();
    }

    private bool IsSelected(TModel item) =>
        Value != null && (ModelReflection.IdOf(item) is { } id ? id == ModelReflection.IdOf(Value) : Equals(item, Value));

    private Task Toggle()
    {
        _open = !_open;
        return _open ? Load(append: false) : Task.CompletedTask;
    }

    private async Task Select(TModel item)
    {
        _open = false;
        Value = item;
        await ValueChanged.InvokeAsync(item);
    }

    private async Task Load(bool append)
    {
        var version = ++_version;
        var start = append ? _items.Count : 0;
        _loading = true;
        try
        {
            var service = Services.GetService<ISelectModelService<TModel>>()
                ?? throw new InvalidOperationException($"No ISelectModelService<{typeof(TModel).Name}> is registered.");
            var result = await service.GetSelections(new TFilterModel { Keywords = _keywords }, null, start, start + PageSize);
            if (version != _version)
                return;
            var items = result?.Items ?? new List<TModel>();
            _items = append ? _items.Concat(items).ToList() : items;
            _total = Math.Max(result?.TotalCount ?? 0, _items.Count);
            _error = null;
        }
        catch (Exception e)
        {
            if (version == _version)
                _error = e.Message;
        }
        finally
        {
            if (version == _version)
                _loading = false;
        }
    }
}

/// <summary>
/// The picker with its filter type named. Razor allows one component per tag name, so this form is internal
/// (visible to the application assembly) and Razor markup sees only the one-argument form below.
/// </summary>
internal class SelectForEntityModel<TModel, TFilterModel> : SelectForEntityModelBase<TModel, TFilterModel> where TFilterModel : KeywordsFilterModel, new()
{
}

/// <summary>The picker searched by keywords; usable in markup without type arguments (<c>&lt;SelectForEntityModel @bind-Value="x" /&gt;</c>).</summary>
public class SelectForEntityModel<TModel> : SelectForEntityModelBase<TModel, KeywordsFilterModel>
{
}
