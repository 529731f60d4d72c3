/*
 * Builds upper-case initials from a name split on commas and spaces, so "left ventricle, flow"
 * gives "LVF".
 */
namespace SyriTec.DataViewer.Web.UI.Utilities;

public static class StringHelper
{
	public static string GetInitialsOfPlots(string plotName)
	{
		var names = plotName.Split(new[] { ",", " " }, StringSplitOptions.RemoveEmptyEntries);
		var initials = "";
		foreach (var name in names)
		{
			initials += name[..1].ToUpper();
		}

		return initials;
	}
}
