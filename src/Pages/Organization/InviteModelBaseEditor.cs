/*
 * Renders the five fields shared by any UserInviteModel-derived value, each as a FormFieldFor
 * component. Field builds one component from a label, the current value, a setter and an
 * expression naming the property. Edits are written straight into Value's properties.
 */
using System.Linq.Expressions;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages.Organization;

/// <summary>
/// The fields every invite shares: names, email, an optional message and the admin flag, each with
/// its validation message.
/// </summary>
[Authorize]
public class InviteModelBaseEditor<TModel> : EditorFor<TModel> where TModel : UserInviteModel
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "invite-model-editor");
        // The value is captured when the fragment is built, so each render passes the property's
        // current value.
        builder.AddContent(1, Field("First Name", Value.FirstName, v => Value.FirstName = v, () => Value.FirstName));
        builder.AddContent(2, Field("Last Name", Value.LastName, v => Value.LastName = v, () => Value.LastName));
        builder.AddContent(3, Field("Email", Value.Email, v => Value.Email = v, () => Value.Email));
        builder.AddContent(4, Field("Message", Value.Message, v => Value.Message = v, () => Value.Message));
        builder.AddContent(5, Field("Admin", Value.IsAdmin, v => Value.IsAdmin = v, () => Value.IsAdmin));
        builder.CloseElement();
    }

    /// <summary>
    /// ValueExpression tells the field which property it edits, which the form uses to place
    /// validation messages. Creating the callback with this as receiver re-renders this editor
    /// after each setter call.
    /// </summary>
    RenderFragment Field<T>(string label, T value, Action<T> setValue, Expression<Func<T>> valueExpression) => builder =>
    {
        builder.OpenComponent<FormFieldFor<T>>(0);
        builder.AddAttribute(1, "Label", label);
        builder.AddAttribute(2, "Value", value);
        builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.AddAttribute(4, "ValueExpression", valueExpression);
        builder.CloseComponent();
    };
}
