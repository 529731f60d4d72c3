/*
 * Binds a Light/Dark option toggle to the shared theme manager. The toggle's value is read from
 * the manager's current theme on every render. Flipping it sets Dark for true and Light for false,
 * awaits the manager, then rerenders so the toggle shows the new theme.
 */
using SyriTec.DataViewer.Common.Enums;
using SyriTec.DataViewer.Web.UI.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;

namespace SyriTec.DataViewer.Web.UI.Components
{
    [Authorize]
    public class ThemeToggle : ComponentBase
    {
		[Inject]
		private ThemeManager _themeManager { get; set; }

		private bool DarkTheme => _themeManager.Theme == Theme.Dark;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<OptionToggle>(0);
			builder.AddAttribute(1, "Value", DarkTheme);
			builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, ThemeChanged));
			builder.AddAttribute(3, "DisabledOption", "Light");
			builder.AddAttribute(4, "EnabledOption", "Dark");
			builder.CloseComponent();
		}

		private async Task ThemeChanged(bool value)
		{
			await _themeManager.SetTheme(value ? Theme.Dark : Theme.Light);

			StateHasChanged();
		}
	}
}
