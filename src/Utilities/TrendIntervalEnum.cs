namespace SyriTec.DataViewer.Web.UI.Utilities;

/// <summary>Width of the window a trend graph shows (GraphActions); see IntervalExtensions.ToTimeSpan.</summary>
public enum TrendIntervalEnum
{
	Minute_5,
	Minute_15,
	Minute_30,
	Hour_1,
	Hour_6,
	Hour_12,
	Day_1,
	Day_5
}
