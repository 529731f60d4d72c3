/*
 * Presents a modal form for one DataPlotSeriesModel with a name, a data series, a color and a
 * plot-line style, validated through FluentValidation. On initialization it fills in a default
 * name and links the model to Plot.Id. A valid submit maps the model to a
 * DataPlotSeriesUpdateModel. It then updates the stored series when the model already has an Id,
 * or inserts it otherwise, and closes the modal with the returned series as an Ok result. Cancel
 * closes the modal without data, which SeriesPlotLegend reads as nothing to report.
 */
using Blazored.FluentValidation;
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Common.HttpClients;
using SyriTec.DataViewer.Web.UI.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.Shared;
using SyriTec.DataViewer.Web.Shared.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.Components.Forms;
using Breezer.Web.UI.Components.Forms.EditorFor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Breezer.Mapping;
using Microsoft.AspNetCore.Authorization;
using SyriTec.DataViewer.Web.UI.Components.Graph.Series;
using SyriTec.DataViewer.Web.Shared.Models.DataPages;

namespace SyriTec.DataViewer.Web.UI.Components.Graph.Series
{
    [Authorize]
    public class DataPlotSeriesModal : ComponentBase
    {
        /// <summary>
        /// True while a save is in progress; it drives the loading attribute on the Save button.
        /// </summary>
        private bool loading;

        /// <summary>
        /// Supplied by Blazored.Modal when this component is shown as a modal; used to close or
        /// cancel it.
        /// </summary>
        [CascadingParameter] public BlazoredModalInstance Modal { get; set; }

        /// <summary>
        /// Edited in place: every field's ValueChanged writes straight into this instance.
        /// </summary>
        [Parameter] public DataPlotSeriesModel DataPlotSeriesModel { get; set; }

        [Parameter] public DataPlotModel Plot { get; set; }

        [Inject] public BreezerMapper _mapper { get; set; }

        [Inject] public IDataPlotSeriesUpdateModelService _dataPlotSeriesUpdateModelSerice { get; set; }
        
        [Inject] public IDataPlotSeriesInsertModelService _dataPlotSeriesInsertModelService { get; set; }
        
        [Inject] public IDataPlotSeriesEditModelRetrieveService _dataPlotSeriesEditModelRetrieveService { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "data-plot-series-modal");
            builder.OpenComponent<EditForm>(1);
            builder.AddAttribute(2, "Model", DataPlotSeriesModel);
            // EditForm calls this only after validation passes, so invalid input never reaches the
            // insert or update services.
            builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddOrUpdateDataPlotSeries));
            // The EditContext argument is unused; the fields bind directly to DataPlotSeriesModel.
            builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void RenderFormContent(RenderTreeBuilder builder)
        {
            // Attaches the FluentValidation validator to the surrounding EditContext, which
            // ValidationSummary and OnValidSubmit rely on.
            builder.OpenComponent<FluentValidationValidator>(5);
            builder.CloseComponent();
            builder.OpenComponent<ValidationSummary>(7);
            builder.CloseComponent();

            // Display name
            builder.OpenComponent<FormFieldFor<string>>(9);
            builder.AddAttribute(10, "Label", "Display Name");
            builder.AddAttribute(11, "Value", DataPlotSeriesModel.Name);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => DataPlotSeriesModel.Name = value));
            // ValueExpression identifies the bound property so that validation messages attach to
            // this field; the other editors follow the same pattern.
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<string>>)(() => DataPlotSeriesModel.Name));
            builder.CloseComponent();

            // Series
            builder.OpenComponent<FormField>(15);
            builder.AddAttribute(16, "Label", "Series");
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<EditorFor<DataSeriesSummaryModel>>(18);
                fieldBuilder.AddAttribute(19, "Value", DataPlotSeriesModel.Series);
                fieldBuilder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<DataSeriesSummaryModel>(this, value => DataPlotSeriesModel.Series = value));
                fieldBuilder.AddAttribute(21, "ValueExpression", (Expression<Func<DataSeriesSummaryModel>>)(() => DataPlotSeriesModel.Series));
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Series color
            builder.OpenComponent<FormField>(23);
            builder.AddAttribute(24, "Label", "Series Color");
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<EditorForEnum<DataSeriesColor>>(26);
                fieldBuilder.AddAttribute(27, "DisplayType", EnumFieldDisplayType.Dropdown);
                fieldBuilder.AddAttribute(28, "Value", DataPlotSeriesModel.Color);
                fieldBuilder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<DataSeriesColor>(this, value => DataPlotSeriesModel.Color = value));
                fieldBuilder.AddAttribute(30, "ValueExpression", (Expression<Func<DataSeriesColor>>)(() => DataPlotSeriesModel.Color));
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            // Series plot lines
            builder.OpenComponent<FormField>(32);
            builder.AddAttribute(33, "Label", "Series Plot Lines");
            builder.AddAttribute(34, "ChildContent", (RenderFragment)(fieldBuilder =>
            {
                fieldBuilder.OpenComponent<EditorForEnum<TrendDisplayType>>(35);
                fieldBuilder.AddAttribute(36, "DisplayType", EnumFieldDisplayType.Dropdown);
                fieldBuilder.AddAttribute(37, "Value", DataPlotSeriesModel.DisplayType);
                fieldBuilder.AddAttribute(38, "ValueChanged", EventCallback.Factory.Create<TrendDisplayType>(this, value => DataPlotSeriesModel.DisplayType = value));
                fieldBuilder.AddAttribute(39, "ValueExpression", (Expression<Func<TrendDisplayType>>)(() => DataPlotSeriesModel.DisplayType));
                fieldBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<ModalActions>(41);
            builder.AddAttribute(42, "ChildContent", (RenderFragment)RenderModalActions);
            builder.CloseComponent();
        }

        private void RenderModalActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(43, "button");
            builder.AddAttribute(44, "class", "button confirm");
            // Blazor omits a false boolean attribute and renders a true one, so the attribute is
            // present only while saving.
            builder.AddAttribute(45, "loading", loading);
            // A submit button triggers the EditForm's validation and OnValidSubmit, so it needs no
            // click handler.
            builder.AddAttribute(46, "type", "submit");
            builder.AddContent(47, "Save");
            builder.CloseElement();
            builder.AddMarkupContent(48, " ");
            builder.OpenElement(49, "button");
            builder.AddAttribute(50, "class", "button cancel");
            // CancelAsync closes the modal without saving or returning a series.
            builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Modal.CancelAsync()));
            builder.AddContent(52, "Cancel");
            builder.CloseElement();
        }

        protected override Task OnInitializedAsync()
        {
            // An existing name is kept, so editing leaves it unchanged while a series without a
            // name gets the default.
            DataPlotSeriesModel.Name = DataPlotSeriesModel.Name ?? "Data Plot Series Name";
            // ParentPlot is always overwritten with the plot this modal was opened for, so the
            // mapped model carries it on both insert and update.
            DataPlotSeriesModel.ParentPlot = Plot.Id;
            return base.OnInitializedAsync();
        }

        private async Task AddOrUpdateDataPlotSeries()
        {
            loading = true;
            // Re-render now so the Save button shows its loading state during the awaited calls
            // below.
            StateHasChanged();

            // Map to view model
            var viewModel = await _mapper.Map<DataPlotSeriesModel, DataPlotSeriesUpdateModel>(DataPlotSeriesModel, "");

            // Update
            DataPlotSeriesModel updateModel;
            // An Id of Guid.Empty means the series has not been stored yet, so it is inserted. Any
            // other Id selects an update of that stored series.
            if (DataPlotSeriesModel.Id != Guid.Empty)
            {
                updateModel = await _dataPlotSeriesUpdateModelSerice.Update(DataPlotSeriesModel.Id, viewModel);
            }else
            { 
                // Or insert
                updateModel = await _dataPlotSeriesInsertModelService.Insert(viewModel);
            }

            // The returned series becomes the modal result that SeriesPlotLegend checks before
            // raising PlotDataChanged.
            await Modal.CloseAsync(ModalResult.Ok(updateModel));

            loading = false;
            StateHasChanged();
        }
    }
}
