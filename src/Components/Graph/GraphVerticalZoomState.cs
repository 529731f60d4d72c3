/*
 * Holds one on/off vertical zoom override and raises VerticalZoomOverrideStateChanged only when an
 * assignment actually changes the value, so setting the same value twice notifies once.
 */
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphVerticalZoomState
{
	private bool _verticalZoomOverrideState = false;

	public event EventHandler? VerticalZoomOverrideStateChanged;

	public bool VerticalZoomOverrideState
	{
		get => _verticalZoomOverrideState;
		set
		{
			if (_verticalZoomOverrideState != value)
			{
				_verticalZoomOverrideState = value;
				VerticalZoomOverrideStateChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
