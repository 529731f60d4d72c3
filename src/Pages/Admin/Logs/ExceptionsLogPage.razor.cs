/*
 * Serves the exceptions log at its admin settings route by rendering the shared list page for
 * exception log rows and their filter model, with LargeTitle off. Access requires authorization,
 * and the admin layout wraps the page.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace SyriTec.DataViewer.Web.UI.Pages.Admin.Logs
{
    [Authorize]
    [Layout(typeof(AdminPageLayout))]
    [Route("/syritec/settings/indexexceptions")]
    public class ExceptionsLogPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SyritecListPage<ExceptionLogListModel, ExceptionLogFilterModel>>(0);
            builder.AddAttribute(1, "LargeTitle", false);
            builder.CloseComponent();
        }
    }
}
