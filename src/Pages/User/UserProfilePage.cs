/*
 * Lets the signed-in user edit their own profile. OnInitializedAsync maps the user context into an
 * edit model, and a spinner shows until that finishes. The EditForm checks data annotations, and a
 * valid submit sends the model to the profile service, refreshes the user context, then shows a
 * saved note. Submit and rendering share two flags: _saving disables Save while the request runs,
 * and any field edit clears _saved.
 */
using System.Linq.Expressions;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Components.TimeZone;
using SyriTec.DataViewer.Web.UI.Services;
using Breezer.Mapping;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.User;

/// <summary>
/// "My Profile": the signed-in user's own details, time zone, notification choice and theme. A save
/// sends the details and re-reads the user context, so the rest of the page sees the change.
/// </summary>
[Authorize]
[Route("/user/settings")]
public class UserProfilePage : ComponentBase
{
    [Inject]
    internal UserContextModelProvider _userContextModelProvider { private get; init; } = null!;

    [Inject]
    public BreezerMapper _mapper { private get; init; } = null!;

    [Inject]
    public IUserProfileWebService _userProfileService { private get; init; } = null!;

    private UserProfileEditRetrieveModel? _model;
    private bool _saving;
    private bool _saved;

    protected override async Task OnInitializedAsync()
    {
        var context = await _userContextModelProvider.GetAsync();
        // _model stays null until this mapping returns, which is what keeps the spinner on screen.
        _model = await _mapper.Map<DataViewerUserContextModel, UserProfileEditRetrieveModel>(context);
    }

    /// <summary>
    /// EditForm calls this only after validation passes. _model is already set by then, because the
    /// form is rendered only when it is non-null.
    /// </summary>
    private async Task OnValidSubmit()
    {
        // Set before the awaits. The component re-renders at the first await of an event handler,
        // so Save is disabled while the update runs.
        _saving = true;
        await _userProfileService.UpdateMyDetails(_model!);
        // Re-reads the user context after the update so that context reflects the saved details.
        await _userContextModelProvider.Refresh();
        _saving = false;
        _saved = true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "user-profile-page");
        builder.AddMarkupContent(1, "<h1>My Profile</h1>");
        if (_model == null)
        {
            builder.OpenComponent<ModalLoadingSpinner>(2);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<EditForm>(3);
            builder.AddAttribute(4, "Model", _model);
            builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
            // The form body ignores the EditContext argument; RenderForm reads _model directly.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(_ => RenderForm));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void RenderForm(RenderTreeBuilder builder)
    {
        // Connects this form's EditContext to the model's data-annotation attributes. Without it,
        // submits would pass without those checks and no field messages would appear.
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.AddContent(1, Field<EditorFor<string>, string>("First Name", _model!.FirstName, v => _model.FirstName = v, () => _model.FirstName));
        builder.AddContent(2, Field<EditorFor<string>, string>("Last Name", _model.LastName, v => _model.LastName = v, () => _model.LastName));
        builder.AddContent(3, Field<EditorFor<string>, string>("Email", _model.Email, v => _model.Email = v, () => _model.Email));
        // The time zone is edited with a zone selector rather than a text box, and it stores the
        // zone id string.
        builder.AddContent(4, Field<SelectForDateTimeZoneId, string>("Time Zone", _model.TimeZoneId, v => _model.TimeZoneId = v, () => _model.TimeZoneId));
        builder.AddContent(5, Field<EditorFor<bool>, bool>("Receive Email Notifications", _model.ReceiveEmailNotifications, v => _model.ReceiveEmailNotifications = v, () => _model.ReceiveEmailNotifications));

        // Theme is not a field of _model. FormField only supplies the label around ThemeToggle, so
        // the theme is not part of what Save submits.
        builder.OpenComponent<FormField>(6);
        builder.AddAttribute(7, "Label", "Theme");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<ThemeToggle>(9);
            field.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(10, "button");
        builder.AddAttribute(11, "class", "button confirm");
        builder.AddAttribute(12, "type", "submit");
        // Blocks a second submit while one is running.
        builder.AddAttribute(13, "disabled", _saving);
        builder.AddContent(14, "Save");
        builder.CloseElement();
        if (_saved)
        {
            builder.AddMarkupContent(15, "<p class=\"saved\">Your profile has been saved.</p>");
        }
    }

    /// <summary>
    /// Builds one labelled field: the TEditor component bound through Value, ValueChanged and
    /// ValueExpression, followed by a ValidationMessage for the same expression. TEditor must
    /// accept those parameters for T; for example, Field&lt;EditorFor&lt;bool&gt;, bool&gt; renders
    /// the notifications checkbox.
    /// </summary>
    private RenderFragment Field<TEditor, T>(string label, T value, Action<T> setValue, Expression<Func<T>> valueExpression) where TEditor : IComponent => builder =>
    {
        builder.OpenComponent<FormField>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(field =>
        {
            field.OpenComponent<TEditor>(3);
            field.AddAttribute(4, "Value", value);
            // Any edit clears _saved, so the confirmation disappears once the form differs from
            // what was saved.
            field.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<T>(this, v => { setValue(v); _saved = false; }));
            field.AddAttribute(6, "ValueExpression", valueExpression);
            field.CloseComponent();
            field.OpenComponent<ValidationMessage<T>>(7);
            field.AddAttribute(8, "For", valueExpression);
            field.CloseComponent();
        }));
        builder.CloseComponent();
    };
}
