/*
 * Rounds decimals to a number of decimal places, or for a negative precision to a power of ten,
 * and formats them for display with a dash for a missing value.
 */
namespace SyriTec.DataViewer.Web.UI.Utilities;

public static class PrecisionFormatter
{
	public static decimal ToPrecision(this decimal val, int precision)
	{
		if (precision >= 0)
		{
			return RoundToNearestDecimal(val, precision);
		}
		// Example: precision -2 gives 100, so 1250 becomes Math.Round(12.5) = 12 under banker's
		// rounding, and then 1200.
		var toNearest = (int) Math.Pow(10, -precision);
		return RoundToNearestWhole(val, toNearest);
	}

	private static decimal RoundToNearestDecimal(decimal val, int precision)
	{
		return Math.Round(val, precision);
	}
	private static decimal RoundToNearestWhole(decimal val, int toNearest)
	{
		return Math.Round(val / toNearest) * toNearest;
	}

	public static string Format(this decimal? val, int precision)
	{
		if (!val.HasValue)
			return "-";
		
		var rounded = val.Value.ToPrecision(precision);
		//0 strips off any unnecessary decimal places if rounded to nearest 10 etc
		return precision > 0 ? rounded.ToString($"f{precision}") : rounded.ToString("0");
	}
}
