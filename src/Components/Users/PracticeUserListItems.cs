/*
 * Lays out the practice-user list as a grid. With no items, it shows a loading or no-data
 * placeholder. Otherwise it renders a header row followed by one PracticeUserListItem per entry.
 * The header uses ListItemPropertyProvider's properties, moves UploadOnly to the end, and includes
 * Practice only when ShowPractice is set, matching the cell order in PracticeUserListItem.
 * GetFieldCount supplies the column count as the --field-count CSS variable.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public class PracticeUserListItems : SyritecListItems<PracticeUserModel>
{
    [Parameter] public bool ShowPractice { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "list-items");
        __builder.AddAttribute(1, "breezer-list-items");
        __builder.AddAttribute(2, "item-type", ViewType.ToString().cssformat());
        __builder.AddAttribute(3, "style", $"--field-count: {GetFieldCount()};");
        __builder.AddAttribute(4, "loading", DataSource.IsLoading);
        // An empty list shows the loading placeholder while a fetch is running and the no-data
        // message once it has finished.
        if (!DataSource.Items.Any())
        {
            if (DataSource.IsLoading)
            {
                __builder.OpenComponent<ListItemsLoading<PracticeUserModel>>(5);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<ListItemsNoData<PracticeUserModel>>(6);
                __builder.CloseComponent();
            }
        }
        else
        {
            __builder.OpenElement(7, "list-items-grid-header");
            foreach (PropertyInfo f in ListItemPropertyProvider.ListItemProperties())
            {
                // Practice and UploadOnly are skipped here and added back below in a fixed order,
                // so the header ends with UploadOnly and then Practice, as each row does.
                if (f.Name != "Practice" && f.Name != "UploadOnly")
                {
                    __builder.OpenComponent<ListItemsGridHeaderProperty<PracticeUserModel>>(8);
                    __builder.AddAttribute(9, "Property", f);
                    __builder.CloseComponent();
                }
            }
            __builder.OpenComponent<ListItemsGridHeaderProperty<PracticeUserModel>>(10);
            __builder.AddAttribute(11, "Property", typeof(PracticeUserModel).GetProperty("UploadOnly"));
            __builder.CloseComponent();
            if (ShowPractice)
            {
                __builder.OpenComponent<ListItemsGridHeaderProperty<PracticeUserModel>>(12);
                __builder.AddAttribute(13, "Property", typeof(PracticeUserModel).GetProperty("Practice"));
                __builder.CloseComponent();
            }
            // An empty header cell sits above the column of row actions.
            __builder.AddMarkupContent(14, "<actions-header></actions-header>");
            __builder.CloseElement();
            foreach (EntityListItem<PracticeUserModel> l in DataSource.Items)
            {
                __builder.OpenComponent<PracticeUserListItem>(15);
                __builder.AddAttribute(16, "Item", l);
                __builder.AddAttribute(17, "ShowPractice", ShowPractice);
                // Keying rows by model Id lets each row keep its component state when items are
                // reordered or reloaded; a null model gives a null key.
                __builder.SetKey(l.Model?.Id);
                __builder.CloseComponent();
            }
            // While more data loads, the loading indicator is added after the rows already shown.
            if (DataSource.IsLoading)
            {
                __builder.OpenComponent<ListItemsLoading<PracticeUserModel>>(18);
                __builder.CloseComponent();
            }
        }
        __builder.CloseElement();
    }

    /// <summary>
    /// Removes the Practice column from the count when it is hidden: for example, 7 provider
    /// properties with ShowPractice false gives --field-count 6, and with ShowPractice true gives
    /// 7.
    /// </summary>
    private int GetFieldCount()
    {
        return ListItemPropertyProvider.ListItemPropertyCount - (ShowPractice ? 0 : 1);
    }
}
