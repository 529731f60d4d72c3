// Stand-in for Breezer.Web.UI (not served here): the validation messages of one field (nothing outside an EditForm).
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace Breezer.Web.UI.Components.Forms.Validate;

public class ValidationMessage<TValue> : ComponentBase, IDisposable
{
    private EditContext _subscribed;
    private FieldIdentifier _field;

    [CascadingParameter] private EditContext CurrentEditContext { get; set; }

    [Parameter] public Expression<Func<TValue>> For { get; set; }

    protected override void OnParametersSet()
    {
        if (For != null)
            _field = FieldIdentifier.Create(For);
        if (_subscribed == CurrentEditContext)
            return;
        Unsubscribe();
        _subscribed = CurrentEditContext;
        if (_subscribed != null)
            _subscribed.OnValidationStateChanged += OnValidationStateChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (CurrentEditContext == null || For == null)
            return;
        foreach (var message in CurrentEditContext.GetValidationMessages(_field))
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "validation-message");
            builder.AddContent(2, message);
            builder.CloseElement();
        }
    }

    private void OnValidationStateChanged(object sender, ValidationStateChangedEventArgs e) => StateHasChanged();

    private void Unsubscribe()
    {
        if (_subscribed != null)
            _subscribed.OnValidationStateChanged -= OnValidationStateChanged;
    }

    public void Dispose() => Unsubscribe();
}
