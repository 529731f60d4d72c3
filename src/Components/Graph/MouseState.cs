using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

/// <summary>
/// Remembers where a button went down, so a release can be told apart as a click or the end of a
/// drag.
/// </summary>
public class MouseState
{
	/// <summary>Pointer travel, in pixels, beyond which a held button counts as dragging.</summary>
	private const float DragThreshold = 5;

	private (float x, float y)? downPosition;
	private MouseButton? downButton;

	public void Down((float x, float y) position, MouseButton button)
	{
		downPosition = position;
		downButton = button;
	}

	public void Up(MouseButton button)
	{
		downPosition = null;
		downButton = null;
	}

	public bool IsDragging((float x, float y) position)
	{
		if (downPosition is not { } down || downButton is null)
			return false;

		var dx = position.x - down.x;
		var dy = position.y - down.y;
		return dx * dx + dy * dy > DragThreshold * DragThreshold;
	}
}
