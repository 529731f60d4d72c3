/*
 * Titles the generic controller page "Controller" and a specific controller's page by its serial
 * number. For example, serial 1234 gives "Controller 1234".
 */
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using Breezer.Web.UI.AutoPages;

namespace SyriTec.DataViewer.Web.UI.Providers.Controller;

public class ControllerModelTitleProvider : IModelPageTitleProvider<ControllerModel>
{
    public Task<string> GetPageTitle()
    {
        return Task.FromResult("Controller");
    }

    public Task<string> GetPageTitle(ControllerModel model)
    {
        return Task.FromResult($"Controller {model.SerialNumber}");
    }
}
