/*
 * Titles the settings mapping list "Settings" and titles each mapping page with the mapping's
 * SettingName, returned as an already completed task.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.Settings;

public class SettingMappingListModelTitleProvider : IModelPageTitleProvider<SettingMappingListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Settings");
    }

    public Task<string> GetPageTitle(SettingMappingListModel model)
    {
        return Task.FromResult(model.SettingName);
    }
}
