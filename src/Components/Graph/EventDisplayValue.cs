/*
 * A plain holder that pairs an alarm name with a count.
 */
namespace SyriTec.DataViewer.Web.UI.Components.Graph;

public class EventDisplayValue
{
	public string AlarmName { get; set; } = null!;

	public int Count { get; set; }
}
