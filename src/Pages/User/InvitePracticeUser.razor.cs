/*
 * Renders a modal form for inviting a practice user and sends it through the user-invite service.
 * While _loading is set, a spinner replaces the form. Otherwise an EditForm bound to InviteModel
 * shows FluentValidation, an optional practice picker and the shared invite editor. SendInvite
 * maps the edit model to PracticeUserInviteModel before sending, and holds _loading around the
 * work so the spinner shows and repeat calls return early.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using El = Breezer.Web.UI.Components.Forms;
using DV = SyriTec.DataViewer.Web.UI.Components;
using SM = SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Pages.Organization;
using SyriTec.DataViewer.Web.Shared.Models.Invite;
using Breezer.Mapping;
using Breezer.Web.UI.Components.Forms.EditorFor;
using System.Linq.Expressions;

namespace SyriTec.DataViewer.Web.UI.Pages.User;

[Authorize]
[Route("/InvitePracticeUser")]
public partial class InvitePracticeUser : BaseInvitePage<PracticeUserInviteEditModel>
{
	[Inject]
	private BreezerMapper _mapper { get; set; }

	/// <summary>
	/// Set only while SendInvite runs; it picks the spinner branch when rendering and blocks a
	/// second send while one is in flight.
	/// </summary>
	private bool _loading;
	/// <summary>
	/// One validator instance per page, handed to FluentValidationValidator so form validation uses
	/// exactly this instance.
	/// </summary>
	private Shared.Validation.PracticeUserInviteValidator validator = new();
	/// <summary>
	/// When false, the practice picker is not rendered and InviteModel.Practice keeps whatever
	/// value it already holds.
	/// </summary>
	[Parameter]
	public bool AllowEditPractice { get; set; } = true;

	/// <summary>
	/// The integer sequence numbers identify each frame for Blazor's diffing and must stay fixed
	/// per call site, so added frames need fresh numbers rather than a renumbering.
	/// </summary>
	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "invite-user-modal");
		__builder.AddAttribute(1, "b-b0xacrnpjg");
		if (_loading)
		{
			 __builder.OpenComponent<DV.ModalLoadingSpinner>(2);
			 __builder.CloseComponent();
		}
		else
		{
			__builder.OpenComponent<EditForm>(3);
			__builder.AddAttribute(4, "Model", InviteModel);
			__builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, OnValidSubmit));
			// The form's content is built per EditContext; the context argument itself is not used
			// inside.
			__builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)((EditContext context) => (RenderFragment) delegate (RenderTreeBuilder __builder2)
			{
				__builder2.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(7);
				__builder2.AddAttribute(8, "Validator", validator);
				__builder2.CloseComponent();
				if (AllowEditPractice)
				{
					__builder2.OpenComponent<El.FormField>(9);
					__builder2.AddAttribute(10, "Label", "Practice");
					__builder2.AddAttribute(11, "ChildContent", (RenderFragment)(__builder3 =>
					{
						__builder3.OpenComponent<EditorFor<SM.PracticeSummaryModel>>(12);
						__builder3.AddAttribute(13, "Value", InviteModel.Practice);
						// Writes the chosen practice straight back into InviteModel, so the editor
						// and its validation message both see the new value on the next render.
						__builder3.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<SM.PracticeSummaryModel>(this, EventCallback.Factory.CreateInferred<SM.PracticeSummaryModel>(this, __value => InviteModel.Practice = __value, InviteModel.Practice)));
						__builder3.AddAttribute(15, "ValueExpression", (Expression<Func<SM.PracticeSummaryModel>>)(() => InviteModel.Practice));
						__builder3.CloseComponent();
						__builder3.AddMarkupContent(16, "\r\n\t\t\t\t\t");
						__builder3.OpenComponent<ValidationMessage<SM.PracticeSummaryModel>>(17);
						__builder3.AddAttribute(18, "For", (Expression<Func<SM.PracticeSummaryModel>>)(() => InviteModel.Practice));
						__builder3.CloseComponent();
					}));
					__builder2.CloseComponent();
				}
				// The shared editor can hand back a whole model; assigning it to InviteModel means
				// the EditForm gets that instance as its Model on the next render.
				__builder2.OpenComponent<InviteModelBaseEditor<PracticeUserInviteEditModel>>(19);
				__builder2.AddAttribute(20, "Value", InviteModel);
				__builder2.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<PracticeUserInviteEditModel>(this, EventCallback.Factory.CreateInferred<PracticeUserInviteEditModel>(this, __value => InviteModel = __value, InviteModel)));
				__builder2.AddAttribute(22, "ValueExpression", (Expression<Func<PracticeUserInviteEditModel>>)(() => InviteModel));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(23, "\r\n\r\n\t\t\t");
				__builder2.AddMarkupContent(24, "<button class=\"button confirm\" type=\"submit\" b-b0xacrnpjg>Send Invite</button>");
			}));
			__builder.CloseComponent();
		}
		__builder.CloseElement();
	}

	protected override async Task SendInvite()
	{
		// Returns at once if a send is already running, so a double submit sends only once.
		if (_loading) return;

		_loading = true;
		// Re-render now so the spinner replaces the form before the awaited calls start.
		StateHasChanged();

		try
		{
			// The service takes PracticeUserInviteModel rather than the edit model, so mapping has
			// to finish before the send.
			var inviteModel = await _mapper.Map<PracticeUserInviteEditModel, PracticeUserInviteModel>(InviteModel, "");
			await _userInviteService.InvitePracticeUser(inviteModel);
		}
		finally
		{
			// Runs even if mapping or sending throws, so the form comes back; the exception still
			// propagates to the caller.
			_loading = false;
			StateHasChanged();
		}
	}
}
