/*
 * Renders the filter bar for the clinical report settings list: a keyword search box and two
 * boolean filter fields, all writing into DataSource.Filter. Typed keywords are stored as they
 * change but only applied when the form is submitted. Each checkbox change writes its flag and
 * runs OnClick_Search at once.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.Shared.Helpers;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components;
using Breezer.Web.UI.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Setting;

[Authorize]
public class ClinicalReportSettingListFilter : ListFilter<ClinicalReportSettingFilterModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
		builder.OpenElement(0, "list-filter");
		builder.AddAttribute(1, "breezer-list-filter");

		builder.OpenElement(2, "form");
		builder.AddAttribute(3, "breezer-list-filter", "");
		// Submitting the form, for example by pressing Enter in the search bar, runs the search
		// with whatever the filter holds at that moment.
		builder.AddAttribute(4, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnClick_Search));

		builder.OpenComponent<SearchBar>(5);
		builder.AddAttribute(6, "Placeholder", "Search...");
		builder.AddAttribute(7, "WithButton", true);
		builder.AddAttribute(8, "SearchValue", DataSource.Filter.Keywords);
		// This only updates the filter, so typing alone never triggers a search.
		builder.AddAttribute(9, "SearchValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { DataSource.Filter.Keywords = value; }));
		builder.CloseComponent();

		builder.OpenComponent<FormFieldFor<bool>>(10);
		builder.AddAttribute(11, "FilterField", true);
		builder.AddAttribute(12, "Value", DataSource.Filter.InSummary);
		// Unlike the keywords, a toggle searches immediately through InSummaryChanged.
		builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<bool>(this, InSummaryChanged));
		builder.AddAttribute(14, "Label", "In Summary");
		builder.CloseComponent();

		builder.OpenComponent<FormFieldFor<bool>>(15);
		builder.AddAttribute(16, "FilterField", true);
		builder.AddAttribute(17, "Value", DataSource.Filter.SyritecOnly);
		builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<bool>(this, SyritecOnlyChanged));
		builder.AddAttribute(19, "Label", "Syritec Only");
		builder.CloseComponent();

		builder.CloseElement();
		builder.CloseElement();
    }

	private async Task InSummaryChanged(bool inSummary)
    {
		DataSource.Filter.InSummary = inSummary;

		// The flag is set before the search so that OnClick_Search reads the new value.
		await OnClick_Search();
    }

	private async Task SyritecOnlyChanged(bool syritecOnly)
    {
		DataSource.Filter.SyritecOnly = syritecOnly;

		await OnClick_Search();
    }
}
