/*
 * Renders a modal form for inviting a SyriTec user and passes the bound UserInviteModel directly
 * to the user-invite service. While _loading is set, a spinner replaces the form. Otherwise an
 * EditForm with FluentValidation and the shared invite editor is shown. SendInvite sets _loading
 * around the service call and re-renders before and after it.
 */
using SyriTec.DataViewer.Web.UI.Components;
using SyriTec.DataViewer.Web.UI.Pages.Organization;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace SyriTec.DataViewer.Web.UI.Pages.User;

[Authorize]
[Route("/InviteUser")]
public partial class InviteSyritecUser :BaseInvitePage<UserInviteModel>
{
	private bool _loading;

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "invite-user-modal");
		__builder.AddAttribute(1, "b-og17eevym6");
		if (_loading)
		{
			 __builder.OpenComponent<ModalLoadingSpinner>(2);
			 __builder.CloseComponent();
		}
		else
		{
			__builder.OpenComponent<EditForm>(3);
			__builder.AddAttribute(4, "Model", InviteModel);
			__builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
			__builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)((EditContext context) => (RenderFragment)delegate (RenderTreeBuilder __builder2)
			{
				// No Validator parameter is set here, so choosing the validator is left to the
				// component itself.
				__builder2.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(7);
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(8, "\r\n\t\t\t");
				__builder2.OpenComponent<InviteModelBaseEditor<UserInviteModel>>(9);
				__builder2.AddAttribute(10, "Value", InviteModel);
				// Assigns whatever model the editor hands back, so edits land in InviteModel,
				// which is what SendInvite sends.
				__builder2.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<UserInviteModel>(this, EventCallback.Factory.CreateInferred<UserInviteModel>(this, __value => InviteModel = __value, InviteModel)));
				__builder2.AddAttribute(12, "ValueExpression", (Expression<Func<UserInviteModel>>)(() => InviteModel));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(13, "\r\n\t\t\t");
				__builder2.AddMarkupContent(14, "<button class=\"button confirm\" type=\"submit\" b-og17eevym6>Send Invite</button>");
			}));
			__builder.CloseComponent();
		}
		__builder.CloseElement();
	}

	protected override async Task SendInvite()
	{
		// Guards against a second submit while the first is still awaiting the service.
		if (_loading) return;
		_loading = true;
		StateHasChanged();

		try
		{
			// No mapping step is needed here: UserInviteModel is both the edit model and what the
			// service accepts.
			await _userInviteService.InviteSyritecUser(InviteModel);
		}
		finally
		{
			// Reset in finally so a failed send still restores the form; the exception is not
			// caught here.
			_loading = false;
			StateHasChanged();
		}
	}
}
