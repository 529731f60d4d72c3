/*
 * Lays out the application shell and picks what to show from the authentication state. Authorized
 * users get a header whose navigation links and upload widget each depend on permissions in the
 * user context; some items are also hidden on narrow screens. The header also holds the account
 * widget and version text, and the page body goes in main. Unauthorized users get only the body,
 * and a loader shows while authorization resolves. Initialisation subscribes to theme changes,
 * loads the stored theme and fetches the user context. The theme handler toggles a class on the
 * document body, and Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.UI.Services;
using SyriTec.DataViewer.Web.UI.Components.Upload;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using SyriTec.DataViewer.Plotting;
using SyriTec.DataViewer.Web.Shared;
using Breezer.Common.Avatars;
using System.Text.Json;
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Layout;

namespace SyriTec.DataViewer.Web.UI.Pages;

[Authorize]
public class SyriTecDataViewerLayout : LayoutComponentBase, IDisposable
{
	/// <summary>
	/// Notified when the Clinical Reports link is clicked.
	/// </summary>
	[Inject] ReportPageNavLinkClickedService _reportPageNavLinkClickedService { get; set; } = null!;
	[Inject] UserContextModelProvider _userContextProvider { get; set; } = null!;
	[Inject] IJSRuntime _jsRuntime { get; set; } = null!;
	[Inject] ThemeManager _themeManager { get; set; } = null!;
	[Inject] NavigationManager _navMgr { get; set; } = null!;

	/// <summary>
	/// Remains null until OnInitializedAsync fetches it. Every check below uses ?. with == true, so
	/// a null context hides the gated items rather than throwing.
	/// </summary>
	private DataViewerUserContextModel? _userContext = null!;
	/// <summary>
	/// CSS class added to or removed from document.body by OnThemeChanged.
	/// </summary>
	private const string darkClassName = "dark";

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// Container that hosts the MediaQuery components further down.
		__builder.OpenComponent<BlazorPro.BlazorSize.MediaQueryList>(0);
		__builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
		{
			__builder2.OpenComponent<AuthorizeView>(2);
			__builder2.AddAttribute(3, "Authorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (__builder3) =>
			{
				__builder3.OpenElement(4, "header");
				__builder3.AddAttribute(5, "b-mlg2kbfcaq");
				__builder3.AddMarkupContent(6, "<a href=\"/\" class=\"logo-container\" b-mlg2kbfcaq><img src=\"logo-transparent.png\" b-mlg2kbfcaq></a>\r\n\r\n\t\t\t\t");
				__builder3.OpenElement(7, "nav");
				__builder3.AddAttribute(8, "b-mlg2kbfcaq");
				// Clinical Reports is only permission-gated, so it shows at every screen width.
				if (_userContext?.Permissions.CanGenerateReport == true)
				{
					__builder3.OpenComponent<NavLink>(9);
					// Prefix matching keeps the link active on sub-routes such as /Report/x.
					__builder3.AddAttribute(10, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch.Prefix));
					__builder3.AddAttribute(11, "href", "/Report");
					// Besides navigating, a click notifies the service and passes this layout as
					// the sender.
					__builder3.AddAttribute(12, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnReportPageClicked));
					__builder3.AddAttribute(13, "ChildContent", (RenderFragment)((__builder4) =>
					{
						__builder4.AddMarkupContent(14, "<i class=\"fa-solid fa-clipboard-medical\" b-mlg2kbfcaq></i>Clinical Reports");
					}
					));
					__builder3.CloseComponent();
				}
				__builder3.OpenComponent<BlazorPro.BlazorSize.MediaQuery>(15);
				__builder3.AddAttribute(16, "Media", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("(max-width: 767.98px)")));
				// Unmatched content renders only when the query does not match. At a width of
				// 1024px the links show; at 600px they are hidden.
				__builder3.AddAttribute(17, "Unmatched", (RenderFragment)((__builder4) =>
				{
					if (_userContext?.Permissions.CanViewPatients == true)
					{
						__builder4.OpenComponent<NavLink>(18);
						__builder4.AddAttribute(19, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch.Prefix));
						__builder4.AddAttribute(20, "href", "/Patient");
						__builder4.AddAttribute(21, "ChildContent", (RenderFragment)((__builder5) =>
						{
							__builder5.AddMarkupContent(22, "<i class=\"fa-solid fa-users-medical\" b-mlg2kbfcaq></i>Patients");
						}
						));
						__builder4.CloseComponent();
					}
					// This link depends on the user having a SyritecUser, not on a permission
					// flag.
					if (_userContext?.SyritecUser is not null)
					{
						__builder4.OpenComponent<NavLink>(23);
						__builder4.AddAttribute(24, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch.Prefix));
						__builder4.AddAttribute(25, "href", "/Practice");
						__builder4.AddAttribute(26, "ChildContent", (RenderFragment)((__builder5) =>
						{
							__builder5.AddMarkupContent(27, "<i class=\"fa-solid fa-house-chimney-medical\" b-mlg2kbfcaq></i>Practices");
						}
						));
						__builder4.CloseComponent();
					}
					// This link requires CanViewControllers and points at the list route rather
					// than /Controller.
					if (_userContext?.Permissions.CanViewControllers == true)
					{
						__builder4.OpenComponent<NavLink>(28);
						__builder4.AddAttribute(29, "Match", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch>(global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch.Prefix));
						__builder4.AddAttribute(30, "href", "/Controller/List");
						__builder4.AddAttribute(31, "ChildContent", (RenderFragment)((__builder5) =>
						{
							__builder5.AddMarkupContent(32, "<i class=\"fa-solid fa-heart-circle-bolt\" b-mlg2kbfcaq></i>Controllers");
						}
						));
						__builder4.CloseComponent();
					}
				}
				));
				__builder3.CloseComponent();
				__builder3.CloseElement();
				__builder3.AddMarkupContent(33, "\r\n\t\t\t\t");
				__builder3.OpenElement(34, "div");
				__builder3.AddAttribute(35, "class", "widgets");
				__builder3.AddAttribute(36, "b-mlg2kbfcaq");
				// The upload widget needs both the CanUploadData permission and a screen wider
				// than the breakpoint.
				if (_userContext?.Permissions.CanUploadData == true)
				{
					__builder3.OpenComponent<BlazorPro.BlazorSize.MediaQuery>(37);
					__builder3.AddAttribute(38, "Media", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("(max-width: 767.98px)")));
					__builder3.AddAttribute(39, "Unmatched", (RenderFragment)((__builder4) =>
					{
						__builder4.OpenComponent<UploadWidget>(40);
						__builder4.CloseComponent();
					}
					));
					__builder3.CloseComponent();
				}
				__builder3.OpenComponent<Components.Accounts.AccountWidget>(41);
				__builder3.CloseComponent();
				__builder3.AddMarkupContent(42, "\r\n\t\t\t\t\t");
				__builder3.OpenElement(43, "version");
				__builder3.AddAttribute(44, "b-mlg2kbfcaq");
				__builder3.AddContent(45, Services.VersionProvider.GetVersion());
				__builder3.CloseElement();
				__builder3.CloseElement();
				__builder3.CloseElement();
				__builder3.AddMarkupContent(46, "\r\n\t\t\t");
				__builder3.OpenElement(47, "main");
				__builder3.AddAttribute(48, "b-mlg2kbfcaq");
				// Body is the routed page content placed inside main.
				__builder3.AddContent(49, Body);
				__builder3.CloseElement();
			}
			));
			__builder2.AddAttribute(50, "NotAuthorized", (RenderFragment<AuthenticationState>)((AuthenticationState context) => (__builder3) =>
			{
				// Unauthorized visitors see the page content without the header or navigation.
				__builder3.AddContent(51, Body);
			}
			));
			__builder2.AddAttribute(52, "Authorizing", (RenderFragment)((__builder3) =>
			{
				// Shown while the authentication state is still being resolved.
				__builder3.OpenComponent<SyriTecPageLoader>(53);
				__builder3.CloseComponent();
			}
			));
			__builder2.CloseComponent();
		}
		));
		__builder.CloseComponent();
	}

	protected override async Task OnInitializedAsync()
	{
		// Subscribing before LoadThemeFromStorage means any ThemeChanged raised while loading is
		// also handled.
		_themeManager.ThemeChanged += OnThemeChanged;
		await _themeManager.LoadThemeFromStorage();
		// Until this completes, renders have a null context and show none of the gated links.
		_userContext = await _userContextProvider.GetAsync();
	}

	private void OnReportPageClicked()
	{
		// Raises the report-page click notification on the shared service, with this layout as the
		// sender.
		_reportPageNavLinkClickedService.OnReportPageClicked(this);
	}

	public async void OnThemeChanged(object? sender, Theme theme)
	{
		// Theme.Dark adds the "dark" class to document.body; any other theme removes it.
		if (theme == Theme.Dark)
			await _jsRuntime.InvokeVoidAsync("eval", $"document.body.classList.add(\"{darkClassName}\")");
		else
			await _jsRuntime.InvokeVoidAsync("eval", $"document.body.classList.remove(\"{darkClassName}\")");
	}

	public void Dispose()
	{
		// Unsubscribing stops ThemeManager from calling OnThemeChanged on this disposed layout and
		// drops its reference to it.
		_themeManager.ThemeChanged -= OnThemeChanged;
	}
}
