/*
 * Supplies actions for a single practice's display page. The base Edit and List actions are
 * dropped, and a custom Edit that opens the practice update modal is appended when the user can
 * edit practices. After a successful update the display's data source is refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.ActionProviders;


public class PracticeDisplayActionProvider : BasePracticeDisplayActionProvider
{
    [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }
    [Inject] public InsertUpdateModalService<PracticeEditRetrieveModel, PracticeUpdateModel> _modalService { protected get; init; }

    
    
    public override async Task<List<UIAction<DisplayModelActionContext<PracticeDisplayModel>>>> GetActions(DisplayModelActionContext<PracticeDisplayModel> context)
    {
        var userContext = await _userContextProvider.GetAsync();

        // The base Edit is removed unconditionally, so only the permission-gated replacement added
        // below can appear.
        var actions = (await base.GetActions(context))
            .Where(o => o.Name != "Edit" && o.Name != "List")
            .ToList();


        if (userContext.Permissions.CanEditPractices)
        {
            actions.Add(new UIAction<DisplayModelActionContext<PracticeDisplayModel>> { Name = "Edit", Description = "Edit Practice", Icon = SyritecIconConstants.Edit, IsPrimaryAction = true, ClickHandler = Edit });

        }

        return actions;
    }
    
    
    
    
    
    private async Task Edit(DisplayModelActionContext<PracticeDisplayModel> context)
    {
        // Unlike the report setting providers, this passes fixed text rather than the model's
        // name.
        if (await _modalService.LaunchUpdateModal(context.Model.Id, "Update Practice"))
        {
            await context.DataSource.Refresh();
        }
    }


}
