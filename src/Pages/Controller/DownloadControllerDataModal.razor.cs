/*
 * Wraps DownloadControllerDataModalEditor in a CascadingReportTimeZoneState and passes this
 * component's Controller straight through. Anything that state cascades is therefore available to
 * the editor and its children.
 */
using System.Linq.Expressions;
using System.Text.Json;
using System.Web;
using Blazored.FluentValidation;
using SyriTec.DataViewer.Web.Shared;
using SyriTec.DataViewer.Web.Shared.Dtos;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;
using SyriTec.DataViewer.Web.Shared.Models.Patients;
using SyriTec.DataViewer.Web.Shared.Models.Practices;
using Breezer.Common.Avatars;
using Breezer.Config;
using Breezer.Mapping;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using SyriTec.DataViewer.Web.Shared.Validation;
using Blazored.Modal;
using Blazored.Modal.Services;
using FluentValidation;
using SyriTec.DataViewer.Web.UI.Services.TimeZone;
using Breezer.Web.ApiClient;
using Breezer.Web.Shared;

namespace SyriTec.DataViewer.Web.UI.Pages.Controller;

[Authorize]
public class DownloadControllerDataModal : ComponentBase
{
	/// <summary>
	/// Required input. It is forwarded unchanged to the editor.
	/// </summary>
	[Parameter]
	[EditorRequired]
	public required ControllerModel Controller { get; set; }

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The wrapper encloses the editor so that the editor sits inside the time zone state's
		// cascade.
		__builder.OpenComponent<CascadingReportTimeZoneState>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
		{
			__builder2.OpenComponent<DownloadControllerDataModalEditor>(2);
			// Passes the same ControllerModel instance this modal received.
			__builder2.AddAttribute(3, "Controller", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::SyriTec.DataViewer.Web.Shared.Models.Controllers.ControllerModel>(this.Controller));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
	}
}
