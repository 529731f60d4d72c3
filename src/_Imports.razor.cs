using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI;

[Microsoft.AspNetCore.Authorization.Authorize]
public class _Imports : ComponentBase
{
    /// <summary>
    /// Empty by design; this type only carries the shared imports and the Authorize attribute for
    /// the folder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
