/*
 * A modal dialog that edits a data page's name in a form checked by FluentValidation, then saves
 * it and closes the modal through the cascaded BlazoredModalInstance. Saving inserts the page when
 * its Id is Guid.Empty and updates it otherwise. For a page that already exists, a Delete button
 * removes it instead. The input's change event writes straight into DataPageUpdateModel.Name. The
 * loading flag is raised around each service call and is passed to the Save and Delete buttons.
 */
using System;
using System.Threading.Tasks;
using System.Linq.Expressions;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Blazored.Modal;
using Blazored.Modal.Services;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Blazored.FluentValidation;


namespace SyriTec.DataViewer.Web.UI.Components.Trends;

[Authorize]
public class DataPageModal : ComponentBase
{
    /// <summary>
    /// Cascaded by Blazored.Modal when this component is shown through the modal service;
    /// CloseModal needs it to close the dialog.
    /// </summary>
    [CascadingParameter] public BlazoredModalInstance Modal { get; set; }
    /// <summary>
    /// Must be set by the caller before initialization, because OnInitializedAsync and the render
    /// tree dereference it; an Id of Guid.Empty marks a page that has not been saved yet.
    /// </summary>
    [Parameter] public DataPageUpdateModel DataPageUpdateModel {  get; set; }
    [Inject] public IDataPageInsertModelService _dataPageInsertService { get; set; }
    [Inject] public IDataPageUpdateModelService _dataPageUpdateService { get; set; }
    [Inject] public IDataPageDeleteModelService _dataPageDeleteService { get; set; }
    /// <summary>
    /// True while a save or delete call is awaited; rendered as the loading attribute on the Save
    /// and Delete buttons.
    /// </summary>
    private bool loading;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "data-page-modal");
        __builder.OpenComponent<EditForm>(1);
        __builder.AddAttribute(2, "Model", DataPageUpdateModel);
        // OnValidSubmit runs only after the form's validators pass, so AddOrUpdateDataPage never
        // receives a model that failed validation.
        __builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddOrUpdateDataPage));
        __builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)((context) => (__builder2) => {
            // Runs the model's FluentValidation rules against the form's EditContext;
            // ValidationSummary below lists any messages they produce.
            __builder2.OpenComponent<FluentValidationValidator>(5);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(6, "\r\n        ");
            __builder2.OpenComponent<ValidationSummary>(7);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(8, "\r\n\r\n        ");
            __builder2.OpenComponent<FormField>(9);
            __builder2.AddAttribute(10, "Label", "Data Page Name");
            __builder2.AddAttribute(11, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.OpenElement(12, "input");
                __builder3.AddAttribute(13, "type", "datapage");
                __builder3.AddAttribute(14, "value", BindConverter.FormatValue(DataPageUpdateModel.Name));
                // The binder writes the new text on the change event, not on every keystroke, so
                // Name updates when the input loses focus or the form is submitted.
                __builder3.AddAttribute(15, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => DataPageUpdateModel.Name = value, DataPageUpdateModel.Name));
                __builder3.SetUpdatesAttributeName("value");
                __builder3.CloseElement();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(16, "\r\n\r\n        ");
            __builder2.OpenComponent<ModalActions>(17);
            __builder2.AddAttribute(18, "ChildContent", (RenderFragment)((__builder3) => {
                __builder3.OpenElement(19, "button");
                __builder3.AddAttribute(20, "class", "button confirm");
                __builder3.AddAttribute(21, "loading", loading);
                __builder3.AddAttribute(22, "type", "submit");
                __builder3.AddContent(23, "Save");
                __builder3.CloseElement();
                __builder3.AddMarkupContent(24, "\r\n            ");
                __builder3.OpenElement(25, "button");
                __builder3.AddAttribute(26, "class", "button cancel");
                __builder3.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
                __builder3.AddContent(28, "Cancel");
                __builder3.CloseElement();
                // Only a page that already has an Id can be deleted; a new page with Guid.Empty
                // gets no Delete button.
                if (DataPageUpdateModel.Id != Guid.Empty)
                {
                    __builder3.OpenElement(29, "button");
                    __builder3.AddAttribute(30, "class", "button delete");
                    // Not a submit button: submitting too would save the page while it is deleted.
                    __builder3.AddAttribute(30, "type", "button");
                    __builder3.AddAttribute(31, "loading", loading);
                    __builder3.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteDataPage));
                    __builder3.AddContent(33, "Delete");
                    __builder3.CloseElement();
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    protected override Task OnInitializedAsync()
    {
        // Keeps an existing name and only fills in a default for a new page; the page type is
        // always set to TrendData (the type the Trends page lists), even when editing.
        DataPageUpdateModel.Name = DataPageUpdateModel.Name ?? "New Data Page";
        DataPageUpdateModel.PageType = Common.Enums.DataPageType.TrendData;
        return base.OnInitializedAsync();
    }
    /// <summary>
    /// Deletes by Id and then closes the modal; it bypasses form validation because the Delete
    /// button does not submit the form.
    /// </summary>
    private async Task DeleteDataPage() 
    {
        loading = true;
        await _dataPageDeleteService.Delete(DataPageUpdateModel.Id);
        await CloseModal();
        loading = false;
    }
    /// <summary>
    /// Chooses the call from the Id: Guid.Empty leads to Insert(model), and any other Guid leads to
    /// Update(Id, model). The modal closes only after that call completes.
    /// </summary>
    private async Task AddOrUpdateDataPage()
    {
        loading = true;
        if (DataPageUpdateModel.Id != Guid.Empty)
        {
            await _dataPageUpdateService.Update(DataPageUpdateModel.Id, DataPageUpdateModel);
        }
        else
        {
            await _dataPageInsertService.Insert(DataPageUpdateModel);
        }
        await CloseModal();
        loading = false;
    }
    
    /// <summary>
    /// Shared by Cancel, Save and Delete; Cancel calls it without saving anything.
    /// </summary>
    private async Task CloseModal()
    {
        await Modal.CloseAsync();
    }
}
