// Stand-in for Breezer.Web.UI (not served here): one navigation menu entry.
namespace Breezer.Web.UI.Components.Menus;

public class MenuItemModel
{
    public string Name { get; set; }

    public string Href { get; set; }

    public string IconClass { get; set; }
}
