/*
 * Renders a practice picker: an editor-for-practice-select element carrying CssClass that wraps an
 * entity select over PracticeSummaryModel with a KeywordsFilterModel filter. The current Value
 * goes in, and a selection comes out through this editor's own ValueChanged rather than being
 * assigned here.
 */
using Breezer.Web.Shared.Models.Filtering;
using Breezer.Web.UI.Components.Forms.EntitySelect;
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;

namespace SyriTec.DataViewer.Web.UI.Components.Practice
{
	[Authorize]
	public class EditorForPracticeSummaryModel : Breezer.Web.UI.Components.Forms.EditorFor.EditorFor<PracticeSummaryModel>
	{
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "editor-for-practice-select");
			__builder.AddAttribute(1, "class", CssClass);
			__builder.OpenComponent<SelectForEntityModel<PracticeSummaryModel, KeywordsFilterModel>>(2);
			__builder.AddAttribute(3, "Value", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<PracticeSummaryModel>(base.Value)));
			// Forwarding base.ValueChanged means Value is not changed locally; whoever bound
			// ValueChanged receives the picked model.
			__builder.AddAttribute(4, "ValueChanged", (Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<PracticeSummaryModel>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<PracticeSummaryModel>(this, base.ValueChanged))));
			// Placeholder text for when nothing is selected; the "None" fragment below is for an
			// empty list.
			__builder.AddAttribute(5, "EmptySelectedItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.AddContent(6, "Select Practice");
		}));
			__builder.AddAttribute(7, "EmptyListItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
			__builder2.AddContent(8, "None");
		}));
			__builder.CloseComponent();
			__builder.CloseElement();
		}
	}
}
