/*
 * Code-behind for an authorized Razor component that lists internal staff, with a default list
 * order provider for that model supplied by dependency injection.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services.SyritecDefaultListOrderProviders;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;

namespace SyriTec.DataViewer.Web.UI.Components.Users;

[Authorize]
public partial class InternalStaffList : ComponentBase
{
	[Inject]
	private ISyritecDefaultListOrderProvider<InternalStaffModel> _defaultOrderProvider { get; set; }
}
