/*
 * Gives the alarm mapping list page the fixed title "Alarms", and gives each individual mapping
 * page the mapping's GenericName as its title.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.Alarm;

public class AlarmMappingListModelTitleProvider : IModelPageTitleProvider<AlarmMappingListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Alarms");
    }

    public Task<string> GetPageTitle(AlarmMappingListModel model)
    {
        return Task.FromResult(model.GenericName);
    }
}
