/*
 * Gives the root route "/" to a component that requires authorization but renders nothing itself,
 * so the home page shows only what surrounds it.
 */
using Breezer.Web.Shared.Models.Ordering;
using Breezer.Web.UI.Services.DataSource;
using SyriTec.DataViewer.Common.Models;
using SyriTec.DataViewer.Web.Shared.Authorization.Client.Policy;
using SyriTec.DataViewer.Web.Shared.Authorization.WebEntityRelationshipHandlers;
using SyriTec.DataViewer.Web.Shared.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.Authentication;
using SyriTec.DataViewer.Web.Shared.Models.User.Updates;
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SyriTec.DataViewer.Web.UI.Pages;

#pragma warning disable CS0618
[Authorize]
[Route("/")]
public class Home : ComponentBase
{
	/// <summary>
	/// No frames are added, so this component contributes no markup.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
	}
}
#pragma warning restore CS0618
