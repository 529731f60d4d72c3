/*
 * Supplies the fixed title "Controllers" for controller list pages; this provider defines no
 * per-model title.
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.Controller;

public class ControllerListModelTitleProvider : IModelPageTitleProvider<ControllerListModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Controllers");
    }
}
