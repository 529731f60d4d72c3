using Blazored.Modal;
using Breezer.Web.UI.Popup;

namespace SyriTec.DataViewer.Web.UI.Components.BreezerOverrides;

/// <summary>
/// Modal host whose background click never cancels the dialog.
/// </summary>
public class SyritecCascadingBlazoredModal : CascadingBlazoredModal {
	/// <summary>
	/// Set after base initialisation so this setting is the final value.
	/// </summary>
	protected override void OnInitialized() {
		base.OnInitialized();
		// We want to disable the behaviour where a fading modal can be closed by clicking the background
		// https://github.com/Blazored/Modal/issues/255
		DisableBackgroundCancel = true;
	}
}
