/*
 * Renders the tab strip of trend data pages, giving editable pages a settings gear, and ends with
 * an Add Page button. The parent's SelectedPlotsView fragment is rendered directly after the
 * selected page's tab. Selecting a tab updates SelectedPage, then notifies the parent through
 * SelectedPageChanged and SelectedPageUpdated. Adding or editing a page opens DataPageModal and
 * raises TrendDataPagesChanged once the modal closes, so the parent can reload the list.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Mapping;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components.Trends;

[Authorize]
public class TrendsPageSelect : ComponentBase
{
    [Parameter]
    public RenderFragment SelectedPlotsView { get; set; }

    [Parameter]
    public DataPageListModel SelectedPage { get; set; }

    [Parameter]
    public EventCallback<DataPageListModel> SelectedPageChanged { get; set; }

    [Parameter]
    public List<DataPageListModel> TrendDataPages { get; set; }

    [Inject]
    public BreezerMapper _breezerMapper { get; set; }

    [Parameter]
    public EventCallback TrendDataPagesChanged { get; set; }

    [Parameter]
    public EventCallback SelectedPageUpdated { get; set; }

    [Inject]
    public IModalService _modalService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "page-select");

        // A null page list renders no tabs, leaving only the Add Page button.
        foreach (var dataPage in TrendDataPages ?? new List<DataPageListModel>())
        {
            // Only the tab matching SelectedPage gets the selected class and is followed by
            // SelectedPlotsView.
            var isSelected = dataPage == SelectedPage;

            builder.OpenElement(1, "button");
            builder.AddAttribute(2, "class", "tab-button " + (isSelected ? "selected" : ""));
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectDataPage(dataPage)));
            builder.AddMarkupContent(4, "<i class=\"fa-sharp fa-regular fa-square-poll-vertical\"></i>\r\n            ");
            builder.AddContent(5, dataPage.Name);

            if (!dataPage.IsReadOnly)
            {
                builder.OpenElement(6, "action");
                // The gear sits inside the tab button, so its click also reaches the tab's own
                // handler unless propagation is stopped.
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditDataPage(true, dataPage)));
                builder.AddMarkupContent(8, "<i class=\"fa-solid fa-gear\"></i>");
                builder.CloseElement();
            }

            builder.CloseElement();

            if (isSelected)
            {
                builder.AddContent(9, SelectedPlotsView);
            }
        }

        builder.OpenElement(10, "button");
        builder.AddAttribute(11, "class", "tab-button new-page-button");
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddOrEditDataPage(false)));
        builder.AddMarkupContent(13, "<i class=\"fa-regular fa-circle-plus\"></i> Add Page");
        builder.CloseElement();

        builder.CloseElement();
    }

    private async Task SelectDataPage(DataPageListModel dataPage)
    {
        // Clicking the tab that is already selected raises no events.
        if (SelectedPage != dataPage)
        {
            SelectedPage = dataPage;

            // SelectedPageChanged runs before SelectedPageUpdated, so the parent's bound value is
            // already set when it reacts.
            await SelectedPageChanged.InvokeAsync(SelectedPage);

            await SelectedPageUpdated.InvokeAsync();
        }
    }

    private async Task AddOrEditDataPage(bool updatingModel, DataPageListModel? page = null)
    {
        var parameters = new ModalParameters();

        // Mapping runs even when adding, where page is null; its result is only used when
        // updatingModel is true.
        var dataPageUpdateModel = await _breezerMapper.Map<DataPageListModel, DataPageUpdateModel>(page, "");

        parameters.Add(nameof(DataPageUpdateModel), updatingModel ? dataPageUpdateModel : new DataPageUpdateModel());

        // Awaiting Result waits until the modal closes, whether it saved or was cancelled, before
        // the parent is told to reload.
        await _modalService.Show<DataPageModal>(updatingModel ? "Edit Data Page" : "Add Data Page", parameters).Result;

        await TrendDataPagesChanged.InvokeAsync();
    }
}
