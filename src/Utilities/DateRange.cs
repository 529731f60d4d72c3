namespace SyriTec.DataViewer.Web.UI.Utilities;

/// <summary>A time window of the graphs, both ends included.</summary>
public record struct DateRange(DateTime Start, DateTime End)
{
	public bool Contains(DateTime dateTime) => dateTime >= Start && dateTime <= End;
}
