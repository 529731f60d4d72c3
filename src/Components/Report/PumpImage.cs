using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Components.Report;

/// <summary>Picture of the pump and controller on the report header.</summary>
[Authorize]
public class PumpImage : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<img class=\"pump-image\" src=\"/pump.png\" alt=\"Pump\" />");
    }
}
