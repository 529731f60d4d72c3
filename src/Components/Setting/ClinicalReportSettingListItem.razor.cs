/*
 * Renders one clinical report setting as a clickable list row: its name, two optional pills, its
 * display order and an icon-only actions menu. The row is wrapped in a cascading value holding the
 * whole list item, so descendants such as the actions can read it. Hovering the row sets
 * _focusPrimaryAction, which is handed to the actions as FocusPrimaryAction. The actions container
 * stops hover and click events from reaching the row.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components.Forms.SummaryFor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SyriTec.DataViewer.Web.UI.Components.Setting;

[Authorize]
public class ClinicalReportSettingListItem : ListItem<ClinicalReportSettingListModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<EntityListItem<ClinicalReportSettingListModel>>>(0);
        builder.AddAttribute(1, "Value", Item);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildListItem);
        builder.CloseComponent();
    }

    private void BuildListItem(RenderTreeBuilder builder)
    {
        var model = Item.Model;

        builder.OpenElement(0, "list-item");
        // default(ListItemMode) is the enum's zero value, so every row gets that same mode,
        // formatted by cssformat.
        builder.AddAttribute(1, "item-type", default(ListItemMode).ToString().cssformat());
        builder.AddAttribute(2, "has-action", HasClickEvent);
        builder.AddAttribute(3, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _focusPrimaryAction = true; }));
        builder.AddAttribute(4, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _focusPrimaryAction = false; }));
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));

        builder.OpenComponent<SummaryFor<string>>(6);
        builder.AddAttribute(7, "Value", model.Name);
        builder.CloseComponent();

        builder.OpenElement(8, "summary-for");
        // The summary-for element is emitted even when the flag is false, so every row has the
        // same number of cells whatever its flags.
        if (model.IncludeInSummary)
        {
            builder.AddMarkupContent(9, "<syritec-pill class=\"in-summary\">In Summary</syritec-pill>");
        }
        builder.CloseElement();

        builder.OpenElement(10, "summary-for");
        if (model.SyritecOnly)
        {
            builder.AddMarkupContent(11, "<syritec-pill class=\"syritec-only\">Syritec Only</syritec-pill>");
        }
        builder.CloseElement();

        builder.OpenComponent<SummaryFor<int>>(12);
        builder.AddAttribute(13, "Value", model.DisplayOrder);
        builder.CloseComponent();

        builder.OpenElement(14, "item-actions-container");
        // Without these, hovering or clicking an action would also set the row's focus flag or
        // fire OnClick_Item.
        builder.AddEventStopPropagationAttribute(15, "onmouseover", true);
        builder.AddEventStopPropagationAttribute(16, "onclick", true);

        builder.OpenComponent<ListItemActions<ClinicalReportSettingListModel>>(17);
        builder.AddAttribute(18, "Model", model);
        builder.AddAttribute(19, "IconOnly", true);
        builder.AddAttribute(20, "FocusPrimaryAction", _focusPrimaryAction);
        // Keying the actions component on its model makes Blazor keep each instance with its own
        // model when rows are added, removed or reordered.
        builder.SetKey(model);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
