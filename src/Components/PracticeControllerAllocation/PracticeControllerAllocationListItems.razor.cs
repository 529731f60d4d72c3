/*
 * Lays out the allocation grid: a header row built from the property provider, then one
 * PracticeControllerAllocationListItem for each data source item. With no items, it shows a
 * loading or no-data placeholder, depending on DataSource.IsLoading. With items that are still
 * loading, a loading indicator follows the rows. ShowController decides whether the Controller
 * column appears, and the --field-count CSS variable carries the column count.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Breezer.Utilities;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Services.DataSource;
using Breezer.Web.Shared.Models;

namespace SyriTec.DataViewer.Web.UI.Components.PracticeControllerAllocation;

[Authorize]
public class PracticeControllerAllocationListItems : ListItems<PracticeControllerAllocationModel>
{
	[Parameter]
	public bool ShowController { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "list-items");
		builder.AddAttribute(1, "breezer-list-items");
		builder.AddAttribute(2, "item-type", ViewType.ToString().cssformat());
		builder.AddAttribute(3, "style", $"--field-count: {GetFieldCount()};");
		builder.AddAttribute(4, "loading", DataSource.IsLoading);

		if (!DataSource.Items.Any())
		{
			if (DataSource.IsLoading)
			{
				builder.OpenComponent<ListItemsLoading<PracticeControllerAllocationModel>>(5);
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<ListItemsNoData<PracticeControllerAllocationModel>>(6);
				builder.CloseComponent();
			}
		}
		else
		{
			builder.OpenElement(7, "list-items-grid-header");
			foreach (var property in ListItemPropertyProvider.ListItemProperties())
			{
				// Only the property named "Controller" is skipped when hidden, which matches the
				// cell that the row omits.
				if (ShowController || property.Name != "Controller")
				{
					builder.OpenComponent<ListItemsGridHeaderProperty<PracticeControllerAllocationModel>>(8);
					builder.AddAttribute(9, "Property", property);
					builder.CloseComponent();
				}
			}
			builder.AddMarkupContent(10, "<actions-header></actions-header>");
			builder.CloseElement();

			foreach (EntityListItem<PracticeControllerAllocationModel> listItem in DataSource.Items)
			{
				builder.OpenComponent<PracticeControllerAllocationListItem>(11);
				builder.AddAttribute(12, "Item", listItem);
				builder.AddAttribute(13, "ShowController", ShowController);
				// Keying by Id lets Blazor match rows across reloads; a null Model gives a null
				// key.
				builder.SetKey(listItem.Model?.Id);
				builder.CloseComponent();
			}

			// The rows already loaded stay visible while more are fetched.
			if (DataSource.IsLoading)
			{
				builder.OpenComponent<ListItemsLoading<PracticeControllerAllocationModel>>(14);
				builder.CloseComponent();
			}
		}

		builder.CloseElement();
	}

	/// <summary>
	/// Subtracts one for the hidden Controller column. For example, 5 properties with
	/// ShowController false gives --field-count: 4.
	/// </summary>
	private int GetFieldCount()
	{
		return ListItemPropertyProvider.ListItemPropertyCount - (!ShowController ? 1 : 0);
	}
}
