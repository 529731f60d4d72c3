/*
 * A filter bar for the practice-user list that writes its inputs into DataSource.Filter. A search
 * box sets the keywords, and the search runs when the form is submitted through the base class's
 * OnClick_Search. When AllowPracticeSelect is set, a practice picker is also shown, and choosing a
 * practice reruns the search immediately.
 */
using System;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public class PracticeUserListFilter : ListFilter<PracticeUserFilterModel>
{
    /// <summary>
    /// When false, the practice picker is not rendered and Filter.Practice keeps whatever value it
    /// already has.
    /// </summary>
    [Parameter] public bool AllowPracticeSelect { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "list-filter");
        __builder.AddAttribute(1, "breezer-list-filter");
        __builder.AddAttribute(2, "b-u6okepqjty");
        __builder.OpenElement(3, "form");
        __builder.AddAttribute(4, "breezer-list-filter", "");
        __builder.AddAttribute(5, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnClick_Search));
        __builder.AddAttribute(6, "b-u6okepqjty");
        __builder.OpenComponent<SearchBar>(7);
        __builder.AddAttribute(8, "Placeholder", "Search...");
        __builder.AddAttribute(9, "WithButton", true);
        __builder.AddAttribute(10, "SearchValue", DataSource.Filter.Keywords);
        // This only stores the keywords; the list is not searched again until the form is
        // submitted.
        __builder.AddAttribute(11, "SearchValueChanged", EventCallback.Factory.Create<string>(this, (string value) => DataSource.Filter.Keywords = value));
        __builder.CloseComponent();
        if (AllowPracticeSelect)
        {
            __builder.OpenComponent<FormFieldFor<PracticeSummaryModel>>(12);
            __builder.AddAttribute(13, "FilterField", true);
            __builder.AddAttribute(14, "Value", DataSource.Filter.Practice);
            __builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<PracticeSummaryModel>(this, OnPracticeChanged));
            __builder.CloseComponent();
        }
        __builder.CloseElement();
        __builder.CloseElement();
    }

    /// <summary>
    /// The practice is stored before OnClick_Search runs so that the search uses it; picking a
    /// practice refreshes the list without a separate submit.
    /// </summary>
    private async Task OnPracticeChanged(PracticeSummaryModel practiceSummary)
    {
        DataSource.Filter.Practice = practiceSummary;
        await OnClick_Search();
    }
}
