/*
 * Modal form for creating, renaming or deleting a data plot on a trends page. The caller passes a
 * DataPlotUpdateModel and the parent page id; initialization ties the model to that page and gives
 * it a default name. A valid submit inserts the plot when its Id is Guid.Empty and updates it
 * otherwise. Delete appears only for saved plots and calls the delete service. Both paths then
 * close the modal through the cascaded BlazoredModalInstance, which lets a caller awaiting the
 * modal's result continue.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Services;
using Breezer.Web.Shared.Services;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components.Trends;

[Authorize]
public class DataPlotModal : ComponentBase
{
    /// <summary>
    /// Supplied by Blazored.Modal; CloseModal relies on it, so this component is meant to be shown
    /// through the modal service.
    /// </summary>
    [CascadingParameter]
    public BlazoredModalInstance Modal { get; set; }

    [Parameter]
    public DataPlotUpdateModel DataPlotUpdateModel { get; set; }

    [Parameter]
    public Guid ParentPage { get; set; }

    [Inject]
    public IDataPlotInsertModelService _dataPlotInsertService { get; set; }

    [Inject]
    public IDataPlotUpdateModelService _dataPlotUpdateService { get; set; }

    [Inject]
    public IDataPlotDeleteModelService _dataPlotDeleteService { get; set; }

    /// <summary>
    /// True while a service call runs, and passed to the Save and Delete buttons as their loading
    /// attribute.
    /// </summary>
    bool loading;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "data-plot-modal");

        builder.OpenComponent<EditForm>(1);
        builder.AddAttribute(2, "Model", DataPlotUpdateModel);
        builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddOrUpdateDataPlot));
        // The EditContext argument is ignored; the form content reads DataPlotUpdateModel
        // directly.
        builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        // OnValidSubmit fires only when the FluentValidation rules pass; otherwise
        // ValidationSummary lists the failures.
        builder.OpenComponent<FluentValidationValidator>(5);
        builder.CloseComponent();

        builder.OpenComponent<ValidationSummary>(6);
        builder.CloseComponent();

        builder.OpenComponent<FormField>(7);
        builder.AddAttribute(8, "Label", "Data Plot Name");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)BuildNameInput);
        builder.CloseComponent();

        builder.OpenComponent<ModalActions>(10);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)BuildActions);
        builder.CloseComponent();
    }

    private void BuildNameInput(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", "dataplot");
        builder.AddAttribute(2, "value", BindConverter.FormatValue(DataPlotUpdateModel.Name));
        // The binder writes the input's text back into the model on change.
        // SetUpdatesAttributeName tells the renderer that the browser changes the value attribute.
        builder.AddAttribute(3, "onchange", EventCallback.Factory.CreateBinder(this, value => DataPlotUpdateModel.Name = value, DataPlotUpdateModel.Name));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
    }

    private void BuildActions(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "button confirm");
        builder.AddAttribute(2, "loading", loading);
        builder.AddAttribute(3, "type", "submit");
        builder.AddContent(4, "Save");
        builder.CloseElement();

        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "class", "button cancel");
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
        builder.AddContent(8, "Cancel");
        builder.CloseElement();

        // Guid.Empty marks a plot that has not been saved yet, so there is nothing to delete.
        if (DataPlotUpdateModel.Id != Guid.Empty)
        {
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "class", "button delete");
            // Not a submit button: submitting too would save the plot while it is deleted.
            builder.AddAttribute(10, "type", "button");
            builder.AddAttribute(11, "loading", loading);
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteDataPlot));
            builder.AddContent(13, "Delete");
            builder.CloseElement();
        }
    }

    protected override Task OnInitializedAsync()
    {
        // Any page id already on the model is overwritten, so the plot always belongs to the page
        // passed in ParentPage.
        DataPlotUpdateModel.ParentPageId = ParentPage;
        // An existing name is kept; a blank model such as new DataPlotUpdateModel() starts as "New
        // Data Plot".
        DataPlotUpdateModel.Name = DataPlotUpdateModel.Name ?? "New Data Plot";

        return base.OnInitializedAsync();
    }

    private async Task DeleteDataPlot()
    {
        loading = true;

        // If this call throws, CloseModal is skipped and loading stays true.
        await _dataPlotDeleteService.Delete(DataPlotUpdateModel.Id);

        await CloseModal();

        loading = false;
    }

    private async Task AddOrUpdateDataPlot()
    {
        loading = true;

        if (DataPlotUpdateModel.Id != Guid.Empty)
        {
            await _dataPlotUpdateService.Update(DataPlotUpdateModel.Id, DataPlotUpdateModel);
        }
        else
        {
            await _dataPlotInsertService.Insert(DataPlotUpdateModel);
        }

        // Closing completes the modal's result, which is what the opening component awaits before
        // refreshing its tabs.
        await CloseModal();

        loading = false;
    }

    private async Task CloseModal()
    {
        await Modal.CloseAsync();
    }
}
