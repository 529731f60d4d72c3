/*
 * Configures two generated list pages: the controller list page uses infinite scrolling and the
 * event list page shows items in a modal display.
 */
using SyriTec.DataViewer.Common.CCHPExport;
using SyriTec.DataViewer.Common.Controllers;
using SyriTec.DataViewer.Web.UI.Pages;
using Breezer.Config;
using Breezer.Web.UI.AutoPages.Builders;
using Breezer.Web.UI.AutoPages.Config;
using Breezer.Web.UI.Pages.AutoPages.Delete;

namespace SyriTec.DataViewer.Web.UI.Config
{
    public class AutoPageComponentConfig : AutoPageConfig
    {
        public override void Initialise()
        {
            ForListPage<AutoControllerListPage>().UseInfiniteScrolling();
            ForListPage<AutoEventListPage>().UseModalDisplay();
        }
    }
}
