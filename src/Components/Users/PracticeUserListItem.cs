/*
 * Renders one row of the practice-user list. The row shows first name, last name, email, the
 * Active, IsAdmin and UploadOnly flags, optionally the practice, and then icon-only row actions.
 * The row's EntityListItem is cascaded to everything inside it. Hovering over the row sets
 * _focusPrimaryAction, which is passed to the actions as FocusPrimaryAction. Clicking the row
 * calls the base ListItem's OnClick_Item.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Utilities;
using Breezer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages.ListPage;
using Breezer.Web.UI.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Breezer.Web.UI.Components.Forms.SummaryFor;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public class PracticeUserListItem : ListItem<PracticeUserModel>
{
    /// <summary>
    /// Must match the ShowPractice value that PracticeUserListItems uses for the header, or the row
    /// would have one cell more or fewer than the header.
    /// </summary>
    [Parameter] public bool ShowPractice { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The cascaded type is EntityListItem<PracticeUserModel>, so child components must ask for
        // exactly that type to receive the row.
        __builder.OpenComponent<CascadingValue<EntityListItem<PracticeUserModel>>>(0);
        __builder.AddAttribute(1, "Value", base.Item);
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(3, "list-item");
            // The CSS item-type comes from the ItemMode name, formatted by cssformat.
            __builder2.AddAttribute(4, "item-type", ItemMode.ToString().cssformat());
            __builder2.AddAttribute(5, "has-action", HasClickEvent);
            // Mouse over and mouse out flip _focusPrimaryAction; each event re-renders the row, so
            // the actions receive the new FocusPrimaryAction value.
            __builder2.AddAttribute(6, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = true));
            __builder2.AddAttribute(7, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, () => _focusPrimaryAction = false));
            __builder2.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick_Item));
            __builder2.OpenComponent<SummaryFor<string>>(9);
            __builder2.AddAttribute(10, "Value", Item.Model.FirstName);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(11, "\r\n        ");
            __builder2.OpenComponent<SummaryFor<string>>(12);
            __builder2.AddAttribute(13, "Value", Item.Model.LastName);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(14, "\r\n        ");
            __builder2.OpenComponent<SummaryFor<string>>(15);
            __builder2.AddAttribute(16, "Value", Item.Model.Email);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(17, "\r\n        ");
            __builder2.OpenComponent<SummaryFor<bool>>(18);
            __builder2.AddAttribute(19, "Value", Item.Model.Active);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(20, "\r\n        ");
            __builder2.OpenComponent<SummaryFor<bool>>(21);
            __builder2.AddAttribute(22, "Value", Item.Model.IsAdmin);
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(23, "\r\n        ");
            __builder2.OpenComponent<SummaryFor<bool>>(24);
            __builder2.AddAttribute(25, "Value", Item.Model.UploadOnly);
            __builder2.CloseComponent();
            // The practice cell comes after UploadOnly, which matches the order of the header
            // columns.
            if (ShowPractice)
            {
                __builder2.OpenComponent<SummaryFor<PracticeSummaryModel>>(26);
                __builder2.AddAttribute(27, "Value", Item.Model.Practice);
                __builder2.CloseComponent();
            }
            // Stopping mouseover and click propagation here means clicking an action does not also
            // raise the row's OnClick_Item, and hovering over the actions area does not raise the
            // row's onmouseover.
            __builder2.OpenElement(28, "item-actions-container");
            WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder2, 29, "onmouseover", true);
            WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(__builder2, 30, "onclick", true);
            __builder2.OpenComponent<ListItemActions<PracticeUserModel>>(31);
            __builder2.AddAttribute(32, "Model", Item.Model);
            __builder2.AddAttribute(33, "IconOnly", true);
            __builder2.AddAttribute(34, "FocusPrimaryAction", _focusPrimaryAction);
            // Keying by the model object ties the actions component instance to that model across
            // re-renders.
            __builder2.SetKey(Item.Model);
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }
}
