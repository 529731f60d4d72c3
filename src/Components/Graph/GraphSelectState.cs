/*
 * Tracks a click-to-select range on a graph as a three-step cycle. The first click anchors the
 * start, the second fixes the end, and a third starts again from the clicked point. Between
 * clicks, pointer moves shift whichever end is still open, so that end previews under the pointer,
 * and a drag drops the selection. Pointer down and up go to a MouseState so that a click can be
 * told apart from a drag. Listeners learn of changes through StateChanged.
 */
using SyriTec.DataViewer.Web.UI.Utilities;

namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class GraphSelectState
{
	public enum SelectState
	{
		SelectingFirst,
		SelectingLast,
		SelectedRange
	}

	private readonly MouseState mouse = new MouseState();
	private DateTime? firstDate;
	private DateTime? lastDate;
	public bool ShowingRange => firstDate.HasValue && lastDate.HasValue;

	public SelectState State { get; private set; } = SelectState.SelectingFirst;

	public event EventHandler StateChanged;
	public float? StartPosition { get; private set; }
	public float? EndPosition { get; private set; }
	/// <summary>
	/// With both ends set this is the smaller one; with only one set it is that one, so a lone
	/// anchor reads as a zero-width range.
	/// </summary>
	public float? MinPosition => StartPosition != null && EndPosition != null ? Math.Min(StartPosition.Value, EndPosition.Value) : StartPosition ?? EndPosition;
	public float? MaxPosition => StartPosition != null && EndPosition != null ? Math.Max(StartPosition.Value, EndPosition.Value) : StartPosition ?? EndPosition;
	/// <summary>
	/// Midpoint of the range, e.g. start 100 and end 40 give 40 + 0.5 × 60 = 70; null when neither
	/// end is set.
	/// </summary>
	public float? CenterPosition => MinPosition + (0.5f * (MaxPosition - MinPosition));
	/// <summary>
	/// Orders the stored dates regardless of click order, e.g. first 10:00 and last 09:00 give
	/// StartDate 09:00 and EndDate 10:00.
	/// </summary>
	public DateTime? StartDate => lastDate == null ? firstDate : (firstDate < lastDate ? firstDate : lastDate);
	public DateTime? EndDate => lastDate == null ? null : (firstDate < lastDate ? lastDate : firstDate);

	public void Clear()
	{
		firstDate = null;
		lastDate = null;
		StartPosition = null;
		EndPosition = null;
		State = SelectState.SelectingFirst;
		StateHasChanged();
	}

	public void StateHasChanged() => StateChanged?.Invoke(this, EventArgs.Empty);

	public void OnPointerEnter((float x, float y) position, DateTime date) => OnPointerMove(position, date);

	public void OnPointerLeave()
	{
		if (State == SelectState.SelectedRange)
			return;

		// While choosing the first point the start is only a hover preview, so it is cleared too;
		// in SelectingLast the clicked start stays.
		if (State == SelectState.SelectingFirst)
			SetStartPosition(null, null);

		SetEndPosition(null, null);
		StateHasChanged();
	}

	public void OnPointerMove((float x, float y) position, DateTime date)
	{
		if (State == SelectState.SelectedRange)
			return;

		// A drag abandons any selection in progress and goes back to choosing the first point.
		if (mouse.IsDragging(position))
		{
			SetStartPosition(null, null);
			SetEndPosition(null, null);
			State = SelectState.SelectingFirst;
		}
		else if (State == SelectState.SelectingFirst)
			SetStartPosition(position.x, date);
		else if (State == SelectState.SelectingLast)
			SetEndPosition(position.x, date);

		StateHasChanged();
	}

	private void SetStartPosition(float? position, DateTime? date)
	{
		StartPosition = position;
		firstDate = date;
	}

	private void SetEndPosition(float? position, DateTime? date)
	{
		EndPosition = position;
		lastDate = date;
	}

	public void OnPointerUp((float x, float y) position, MouseButton button, DateTime date)
	{
		// Only a left or unknown-button release that is not a drag advances the cycle; the drag
		// check runs before mouse.Up records the release.
		if (!mouse.IsDragging(position))
			if (button == MouseButton.Left || button == MouseButton.Unknown)
				TransitionState(position.x, date);

		mouse.Up(button);
	}

	public void OnPointerDown((float x, float y) position, MouseButton button) => mouse.Down(position, button);

	private void TransitionState(float position, DateTime date)
	{
		switch (State)
		{
			case SelectState.SelectingFirst:
				State = SelectState.SelectingLast;
				SetStartPosition(position, date);
				break;
			case SelectState.SelectingLast:
				State = SelectState.SelectedRange;
				SetEndPosition(position, date);
				break;
			// Clicking a finished range starts a new selection with the clicked point as its start
			// and no end.
			case SelectState.SelectedRange:
				State = SelectState.SelectingFirst;
				SetStartPosition(position, date);
				SetEndPosition(null, null);
				break;
			default:
				throw new InvalidOperationException($"Unknown select state {State}");
		}

		StateHasChanged();
	}
}
