/*
 * Generic update dialog keyed by ModelId. The edit model is fetched through the retrieve service
 * on initialisation. A valid submit maps it to the update model type and sends it with ModelId to
 * the update service, then closes the dialog with an Ok result.
 */
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Services.Crud;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using Blazored.Modal.Services;

namespace SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals
{
	public class SyritecUpdateModal<TEditModel, TUpdateModel> : BaseSyritecInsertUpdateModal<TEditModel> where TEditModel : IEntityEditRetrieveModel where TUpdateModel : IEntityUpdateModel
	{
		#region parameters
		[Parameter]
		public Guid ModelId { get; set; }
		#endregion

		#region injected services
		[Inject]
		public IUpdateModelService<TUpdateModel, TEditModel> _updateService { protected get; init; }
		[Inject]
		public IEditModelRetrieveService<TEditModel> _editService { protected get; init; }
		#endregion

		protected override async Task OnInitializedAsync()
		{
			modelForEdit = await _editService.GetEditModel(ModelId);
		}

		protected override async Task OnValidSubmit()
		{
			TUpdateModel updateModel = await _mapper.Map<TEditModel, TUpdateModel>(modelForEdit, "");
			// The id comes from the ModelId parameter, not from the mapped model.
			await _updateService.Update(ModelId, updateModel);
			await Modal.CloseAsync(ModalResult.Ok(true));
		}
	}
}
