/*
 * Builds the list-level actions for setting mappings. A primary "Create" action is offered only
 * when the current user may edit report configuration; otherwise the list is empty. Create opens
 * the setting mapping insert modal. It reloads the list's data source only when the modal reports
 * that a mapping was added.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Services.Modals;
using SyriTec.DataViewer.Web.UI.Utilities;
using Breezer.DependencyInjection;
using Breezer.Web.UI.AutoPages.ActionProviders;

namespace SyriTec.DataViewer.Web.UI.ActionProviders
{
    public class SettingMappingListActionProvider : BaseSettingMappingListActionProvider
    {
        [Inject] internal UserContextModelProvider _userContextProvider { private get; init; }

        [Inject] public SettingMappingUpdateModalService _modalService { protected get; init; }
        public override async Task<List<UIAction<ListActionContext<SettingMappingListModel>>>> GetActions(
            ListActionContext<SettingMappingListModel> context)
        {
            // The base class's actions are not requested, so the permission check alone decides
            // whether any action is shown.
            var actions = new List<UIAction<ListActionContext<SettingMappingListModel>>>();
            var user = await _userContextProvider.GetAsync();
            if (user.Permissions.CanEditReportConfiguration)
            {
                actions.Add(new UIAction<ListActionContext<SettingMappingListModel>>()
                {
                    Name = "Create",
                    Description = "Create New Setting",
                    IsPrimaryAction = true,
                    Icon = SyritecIconConstants.Add,
                    ClickHandler = Create
                });
            }

            return actions;
        }

        private async Task Create(ListActionContext<SettingMappingListModel> context)
        {
            // A false result from the modal, such as a cancelled dialog, skips the refresh.
            if (await _modalService.LaunchInsertModal())
            {
                await context.DataSource.Refresh();
            }
        }
    }
}
