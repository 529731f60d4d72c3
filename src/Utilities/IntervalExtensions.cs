/*
 * Converts each listed trend interval to its length as a TimeSpan; for example Hour_6 becomes six
 * hours and Day_5 becomes five days.
 */
namespace SyriTec.DataViewer.Web.UI.Utilities;

public static class IntervalExtensions
{
	/// <summary>
	/// Will throw error if value not implemented
	/// </summary>
	/// <param name="interval"></param>
	/// <returns></returns>
	/// <exception cref="NotImplementedException"></exception>
	public static TimeSpan ToTimeSpan(this TrendIntervalEnum interval)
	{
		// The cases run from Minute_5 through Day_5, so any other enum member reaches the default
		// arm until a matching case is added here.
		return interval switch
		{
			TrendIntervalEnum.Minute_5 => TimeSpan.FromMinutes(5),
			TrendIntervalEnum.Minute_15 => TimeSpan.FromMinutes(15),
			TrendIntervalEnum.Minute_30 => TimeSpan.FromMinutes(30),
			TrendIntervalEnum.Hour_1 => TimeSpan.FromHours(1),
			TrendIntervalEnum.Hour_6 => TimeSpan.FromHours(6),
			TrendIntervalEnum.Hour_12 => TimeSpan.FromHours(12),
			TrendIntervalEnum.Day_1 => TimeSpan.FromDays(1),
			TrendIntervalEnum.Day_5 => TimeSpan.FromDays(5),
			_ => throw new NotImplementedException($"Not implemented for TrendInterval.{interval}")
		};
	}
}
