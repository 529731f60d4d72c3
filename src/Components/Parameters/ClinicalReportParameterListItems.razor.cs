/*
 * Renders the clinical report parameter list in one of three states. With no items, it shows
 * either a loading placeholder or a no-data placeholder, depending on IsLoading. With items, it
 * shows a header row of seven model properties, then one ClinicalReportParameterListItem per item.
 * A trailing loading indicator follows the rows if a load is still in progress. Header cells look
 * up model properties by name through reflection.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Parameters;

using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

[Authorize]
public class ClinicalReportParameterListItems
    : ListItems<ClinicalReportParameterListModel>
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "list-items");
		builder.AddAttribute(1, "breezer-list-items");
		builder.AddAttribute(2, "item-type", ViewType.ToString().cssformat());
		// The value 7 matches the seven property header cells below; adding or removing a column
		// needs both changed.
		builder.AddAttribute(3, "style", "--field-count: 7;");
		// IsLoading is read through the IDataSource interface, so the cast is required here and in
		// the checks below.
		builder.AddAttribute(4, "loading", ((IDataSource)DataSource).IsLoading);
		if (!DataSource.Items.Any())
		{
			if (((IDataSource)DataSource).IsLoading)
			{
				builder.OpenComponent<ListItemsLoading<ClinicalReportParameterListModel>>(5);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<ListItemsNoData<ClinicalReportParameterListModel>>(6);
				builder.CloseComponent();
			}
		}
		else
		{
			builder.OpenElement(7, "list-items-grid-header");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(8);
			// The names passed to GetPropertyFor must match ClinicalReportParameterListModel
			// properties exactly; a misspelt name yields null, which the null-forgiving operator
			// lets through as the Property.
			builder.AddAttribute(9, "Property", GetPropertyFor("Icon"));
			builder.CloseComponent();
			builder.AddMarkupContent(10, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(11);
			builder.AddAttribute(12, "Property", GetPropertyFor("DisplayOrder"));
			builder.CloseComponent();
			builder.AddMarkupContent(13, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(14);
			builder.AddAttribute(15, "Property", GetPropertyFor("Series"));
			builder.CloseComponent();
			builder.AddMarkupContent(16, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(17);
			builder.AddAttribute(18, "Property", GetPropertyFor("DisplayName"));
			builder.CloseComponent();
			builder.AddMarkupContent(19, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(20);
			builder.AddAttribute(21, "Property", GetPropertyFor("DisplayShortName"));
			builder.CloseComponent();
			builder.AddMarkupContent(22, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(23);
			builder.AddAttribute(24, "Property", GetPropertyFor("DisplayUnits"));
			builder.CloseComponent();
			builder.AddMarkupContent(25, "\r\n\t\t\t");
			builder.OpenComponent<ListItemsGridHeaderProperty<ClinicalReportParameterListModel>>(26);
			builder.AddAttribute(27, "Property", GetPropertyFor("DisplayPrecision"));
			builder.CloseComponent();
			// The actions header cell closes the header row after the property columns.
			builder.AddMarkupContent(28, "\r\n            <actions-header></actions-header>");
			builder.CloseElement();

			foreach (EntityListItem<ClinicalReportParameterListModel> item in DataSource.Items)
			{
				builder.OpenComponent<ClinicalReportParameterListItem>(29);
				builder.AddAttribute(30, "Item", item);
				builder.CloseComponent();
			}

			// Items can already be shown while a further load runs, so the indicator is placed
			// after the existing rows.
			if (((IDataSource)DataSource).IsLoading)
			{
				builder.OpenComponent<ListItemsLoading<ClinicalReportParameterListItem>>(31);
				builder.CloseComponent();
			}
		}
		builder.CloseElement();
	}

    /// <summary>
    /// GetProperty looks up public instance properties by case-sensitive name.
    /// </summary>
    private System.Reflection.PropertyInfo GetPropertyFor(string propertyName) =>
        typeof(ClinicalReportParameterListModel).GetProperty(propertyName)!;
}
