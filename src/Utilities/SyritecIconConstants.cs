/*
 * Holds Font Awesome class strings for common UI actions and converts between a full regular-style
 * class and the bare icon name used as a parameter.
 */
namespace SyriTec.DataViewer.Web.UI.Utilities
{
    public static class SyritecIconConstants
    {
         public static string Edit { get; } = "fa-solid fa-pen";
         public static string View { get; } = "far fa-eye";
         public static string Delete { get; } = "fas fa-trash";
         public static string Allocate { get; } = "fa-duotone fa-link";
         public static string Download { get; } = "fa-solid fa-download";
         public static string Add { get; } = "fa-solid fa-plus";
         public static string ReportIconStyle { get; } = "regular";
         public static string Clear { get; } = "fa-solid fa-xmark";

		 public static string GetParameterIconFromFaIcon(string faIcon)
		 {
			 // Removes the prefix wherever it appears, so "fa-regular fa-bell" gives "bell", while
			 // a solid-style class is returned unchanged.
			 return faIcon.Replace("fa-regular fa-", "");
		 }

		 public static string GetFaIconFromParameterIcon(string parameterIcon)
		 {
			 return "fa-regular fa-" + parameterIcon;
		 }
    }
}
