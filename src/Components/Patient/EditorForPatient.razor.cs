/*
 * Sets up the patient editor from the user context and guards practice changes. Practice users get
 * no practice selector and their own practice as the patient's parent; otherwise PracticeChanged
 * assigns the chosen practice, prompting first when an implant date exists and the new practice
 * lacks a time zone.
 */
using Breezer.Web.UI.Components.Dialogs.MessageBox;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;

namespace SyriTec.DataViewer.Web.UI.Components.Patient;

[Authorize]
public partial class EditorForPatient
{
	[Inject]
	private Breezer.Web.UI.Components.Dialogs.MessageBox.MessageBoxService _messageBoxService { get; set; }

	[Inject]
	private UserContextModelProvider _userContextProvider { get; set; }

	private bool showPracticeSelect = true;

	private PracticeSummaryModel defaultPracticeModel;

	protected override async Task OnInitializedAsync()
	{
		var context = await _userContextProvider.GetAsync();

		if (context.IsPracticeUser)
		{
			showPracticeSelect = false;
			defaultPracticeModel = context.Practice;
			Value.ParentPractice = context.Practice;
		}

		StateHasChanged();
	}

	protected async Task PracticeChanged(PracticeSummaryModel practice)
	{
		if (Value.ImplantDate != null)
		{
			// A null practice also counts as one without a time zone.
			if (practice?.TimeZoneId == null)
			{
				var result = await this._messageBoxService.ConfirmationPrompt("Remove implant date?", "You are updating to a practice that doesn't have a time zone. This will remove the implant date from the patient. Do you want to proceed?", "Remove implant date", "Keep old practice");

				if (result)
				{
					this.Value.ParentPractice = practice;
					Value.ImplantDate = null;
				}

				// Returning here keeps the old practice when the prompt is declined.
				return;
			}
		}

		this.Value.ParentPractice = practice;
	}
}
