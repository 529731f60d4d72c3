/*
 * Filter form for the clinical report alarm list, built on ListFilter's DataSource and search
 * action. Typing in the search bar only stores the keywords in DataSource.Filter, and the search
 * runs when the form is submitted. Toggling the Syritec Only checkbox stores the flag and runs the
 * search at once.
 */
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.ClinicalReport;

[Authorize]
public class ClinicalReportAlarmListFilter : ListFilter<ClinicalReportAlarmFilterModel> 
{
    /// <summary>
    /// Sets the flag before searching so that OnClick_Search sees the new value.
    /// </summary>
    private async Task SyritecOnlyChanged(bool syritecOnly)
    {
        DataSource.Filter.SyritecOnly = syritecOnly;

        await OnClick_Search();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "list-filter");
        builder.AddAttribute(1, "breezer-list-filter");
        builder.AddAttribute(2, "b-mv2akueac2");
        builder.OpenElement(3, "form");
        builder.AddAttribute(4, "breezer-list-filter", "");
        // Form submission runs OnClick_Search with whatever keywords were stored while typing.
        builder.AddAttribute<EventArgs>(5, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnClick_Search));
        builder.AddAttribute(6, "b-mv2akueac2");

        builder.OpenComponent<SearchBar>(7);
        builder.AddAttribute(8, "Placeholder", "Search...");
        builder.AddAttribute(9, "WithButton", true);
        builder.AddAttribute(10, "SearchValue", DataSource.Filter.Keywords);
        // Updates the filter as the value changes without searching, so results stay as they are
        // until the form is submitted.
        builder.AddAttribute(11, "SearchValueChanged", EventCallback.Factory.Create<string>(this, value => DataSource.Filter.Keywords = value));
        builder.CloseComponent();
        builder.AddMarkupContent(12, "\r\n\t\t");

        builder.OpenComponent<FormFieldFor<bool>>(13);
        builder.AddAttribute(14, "FilterField", true);
        builder.AddAttribute(15, "Value", DataSource.Filter.SyritecOnly);
        // Routed through SyritecOnlyChanged so changing the checkbox also refreshes results.
        builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<bool>(this, SyritecOnlyChanged));
        builder.AddAttribute(17, "Label", "Syritec Only");
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
