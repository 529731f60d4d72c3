/*
 * Generic insert dialog. An injected create service produces the edit model during initialisation.
 * A valid submit maps it to the update model type, passes it to the insert service and closes the
 * dialog with an Ok result. Subclasses can override OnValidSubmit to add checks before calling
 * this one.
 */
using Breezer.Web.Shared.Models;
using Breezer.Web.Shared.Services.Crud;
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using Blazored.Modal.Services;

namespace SyriTec.DataViewer.Web.UI.Pages.InsertUpdateModals
{
	public class SyritecInsertModal<TEditModel, TUpdateModel> : BaseSyritecInsertUpdateModal<TEditModel> where TEditModel : IEntityEditRetrieveModel where TUpdateModel : IEntityUpdateModel
	{

		#region Injected Services
		[Inject]
		public IEditModelCreateService<TEditModel> _editService { protected get; init; }
		[Inject]
		public IInsertModelService<TUpdateModel, TEditModel> _insertService { protected get; init; }

        #endregion
        protected override async Task OnInitializedAsync()
		{
			modelForEdit = await _editService.CreateEditModel();
		}

		protected override async Task OnValidSubmit()
		{
			TUpdateModel updateModel = await _mapper.Map<TEditModel, TUpdateModel>(modelForEdit, "");
			await _insertService.Insert(updateModel);
			await Modal.CloseAsync(ModalResult.Ok(true));
		}
	}
}
