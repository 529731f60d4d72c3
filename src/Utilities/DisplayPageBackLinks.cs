/*
 * Maps a display model type to the path of the page a back link should lead to, returning null for
 * any type not listed in the static table.
 */
using SyriTec.DataViewer.Web.Shared.Models;
using SyriTec.DataViewer.Web.Shared.Models.Controllers;

namespace SyriTec.DataViewer.Web.UI.Utilities;

public class DisplayPageBackLinks
{
    private static Dictionary<Type, string?> _backLinks = new()
    {
        {typeof(ControllerModel), "/Controller/List"},
        {typeof(PatientDisplayModel), "Patient"},
        {typeof(PracticeDisplayModel), "/Practice"},
    };

    public static string? GetBackLink(Type type)
    {
        if (!_backLinks.ContainsKey(type))
            return null;
        return _backLinks[type];
    }
}
