/*
 * Shared base for the insert and update dialogs. Subclasses fill modelForEdit and override
 * OnValidSubmit. The base renders the editor only once the model is set. Submits go through a
 * wrapper that raises a loading flag, so the editor shows a spinner and repeat submits are
 * ignored.
 */
using Blazored.Modal.Services;
using Breezer.Mapping;
using Breezer.Web.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.Modal;
using Microsoft.AspNetCore.Authorization;
using System;
using System.Threading.Tasks;
namespace SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals
{
    [Authorize]
    public class BaseSyritecInsertUpdateModal<TEditModel> : ComponentBase where TEditModel : IEntityEditRetrieveModel
	{
        /// <summary>
        /// True while a submit is running; it is passed to the editor as IsLoading.
        /// </summary>
        protected bool _loading = false;

		#region Injected Services
		[Inject]
		public BreezerMapper _mapper { protected get; init; }
		#endregion

		#region Parameters
		[CascadingParameter]
		public BlazoredModalInstance Modal { protected get; set; }

		[Parameter]
		public TEditModel modelForEdit { get; set; }
		#endregion

		protected virtual async Task OnValidSubmit()
		{
			await Modal.CloseAsync(ModalResult.Ok(true));
		}

        protected virtual async Task OnValidSubmitLoadingWrapper()
        {
			// A second click while a save is still being awaited returns here, so the service call
			// is not sent twice.
			if (_loading)
			{
				return;
			}
			_loading = true;
			// Re-renders now so the spinner replaces the form before the awaited save begins.
			this.StateHasChanged();
            try
            {
                await OnValidSubmit();
            }
            finally
            {
                // Runs even if OnValidSubmit throws, so the form comes back and can be submitted again.
                _loading = false;
                this.StateHasChanged();
            }
        }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Stays null until a subclass supplies the model, so nothing is drawn while it loads.
			if (modelForEdit != null)
			{
				builder.OpenComponent<BaseSyritecInsertUpdateModalEditor<TEditModel>>(0);
				builder.AddAttribute(1, "Model", modelForEdit);
				builder.AddAttribute(2, "OnValidSubmit", new Func<Task>(OnValidSubmitLoadingWrapper));
				builder.AddAttribute(3, "IsLoading", _loading);
				builder.CloseComponent();
			}
		}
    }
}
