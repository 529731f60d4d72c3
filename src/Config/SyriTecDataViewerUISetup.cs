/*
 * Setup step that sets the global UI layout to the project's layout type and sets the client file
 * upload size limit.
 */
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Config;
using Breezer.Web.UI.Config;

namespace SyriTec.DataViewer.Web.UI.Config
{
    public class SyriTecDataViewerUISetup : ISetupAction
    {
        [Breezer.DependencyInjection.Inject]
        public UIGlobalConfig UIConfig { get; init; }

        public void Initialize()
        {
            UIConfig.LayoutType = typeof(SyriTecDataViewerLayout);
            UIConfig.FileUploadClientMaxSize = 50000000;
        }
    }
}
