/*
 * Renders the form inside every insert or update dialog. The base dialog passes in the model, a
 * submit callback and a loading flag. With no model, or while a save is in progress, the component
 * shows a spinner. Otherwise it shows an EditForm holding data-annotation and FluentValidation
 * validators, a generated editor for the whole model and a Save button, and only a submit that
 * passes validation reaches the callback.
 */
using SyriTec.DataViewer.Web.UI.Components;
using Blazored.FluentValidation;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals
{
    [Authorize]
    public class BaseSyritecInsertUpdateModalEditor<TModel> : ComponentBase where TModel : IEntityEditRetrieveModel
    {
        [Parameter]
        public TModel Model { get; set; }

        [Parameter]
        public Func<Task> OnValidSubmit { get; set; }

        [Parameter]
        public bool IsLoading { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "syritec-insert-update-modal");
            if (Model != null)
            {
                // During the parent's save the form is swapped for a spinner, so Save cannot be
                // pressed again until the wrapper clears the flag.
                if (IsLoading)
                {
                    builder.OpenComponent<ModalLoadingSpinner>(1);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<EditForm>(2);
                    builder.AddAttribute(3, "Model", Model);
                    // EditForm invokes this only after validation succeeds. Passing this component
                    // as the receiver makes Blazor re-render it once the awaited callback
                    // completes.
                    builder.AddAttribute(4, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async (EditContext context) => await OnValidSubmit.Invoke()));
                    // The EditContext argument is not used; every render returns the same
                    // fragment.
                    builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
                    builder.CloseComponent();
                }
            }
            else
            {
                builder.OpenComponent<ModalLoadingSpinner>(6);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void RenderFormContent(RenderTreeBuilder builder)
        {
            // Both validators run on submit, so a rule from either one can block the callback.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenComponent<FluentValidationValidator>(1);
            builder.CloseComponent();
            builder.OpenComponent<EditorFor<TModel>>(2);
            builder.AddAttribute(3, "Value", Model);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<TModel>(this, (TModel value) => Model = value));
            // Gives EditorFor and the validators an expression pointing at Model, so they can tie
            // messages to it.
            builder.AddAttribute(5, "ValueExpression", (Expression<Func<TModel>>)(() => Model));
            builder.CloseComponent();
            // The submit-type button triggers EditForm's validation, and then OnValidSubmit if
            // validation passes.
            builder.AddMarkupContent(6, "<syritec-insert-update-modal-footer><button class=\"button confirm\" type=\"submit\">Save</button></syritec-insert-update-modal-footer>");
        }
    }
}
